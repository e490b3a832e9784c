// Stand-in for the DevComponents DotNetBar wizard (Wizard, WizardPage), which no package serves: a panel of pages
// with Back, Next, Finish, Cancel and Help buttons. Moving to a page raises WizardPageChanging and then the new
// page's BeforePageDisplay; either may cancel the move or choose another page.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public enum eWizardPageChangeSource { BackButton, NextButton, Code }

    public class WizardCancelPageChangeEventArgs : CancelEventArgs
    {
        public WizardCancelPageChangeEventArgs(WizardPage oldPage, WizardPage newPage, eWizardPageChangeSource source)
        {
            OldPage = oldPage;
            NewPage = newPage;
            PageChangeSource = source;
        }

        public WizardPage OldPage { get; }
        public WizardPage NewPage { get; set; }
        public eWizardPageChangeSource PageChangeSource { get; }
    }

    public delegate void WizardCancelPageChangeEventHandler(object sender, WizardCancelPageChangeEventArgs e);

    public class WizardPage : Panel
    {
        public event WizardCancelPageChangeEventHandler BeforePageDisplay;
        public event CancelEventHandler NextButtonClick;
        public event CancelEventHandler FinishButtonClick;
        public event CancelEventHandler HelpButtonClick;
        public event CancelEventHandler CancelButtonClick;

        public string PageTitle { get; set; }
        public string PageDescription { get; set; }
        public bool InteriorPage { get; set; } = true;
        public bool AntiAlias { get; set; }
        public ElementStyle Style { get; } = new ElementStyle();
        public ElementStyle StyleMouseDown { get; } = new ElementStyle();
        public ElementStyle StyleMouseOver { get; } = new ElementStyle();

        internal void OnBeforePageDisplay(WizardCancelPageChangeEventArgs e) => BeforePageDisplay?.Invoke(this, e);
        internal void OnNextButtonClick(CancelEventArgs e) => NextButtonClick?.Invoke(this, e);
        internal void OnFinishButtonClick(CancelEventArgs e) => FinishButtonClick?.Invoke(this, e);
        internal void OnHelpButtonClick(CancelEventArgs e) => HelpButtonClick?.Invoke(this, e);
        internal void OnCancelButtonClick(CancelEventArgs e) => CancelButtonClick?.Invoke(this, e);
    }

    public class WizardPageCollection : Collection<WizardPage>
    {
        private readonly Wizard owner;

        internal WizardPageCollection(Wizard owner)
        {
            this.owner = owner;
        }

        public void AddRange(WizardPage[] pages)
        {
            foreach (WizardPage page in pages)
                Add(page);
        }

        protected override void InsertItem(int index, WizardPage item)
        {
            base.InsertItem(index, item);
            owner.PagesChanged();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            owner.PagesChanged();
        }
    }

    public class Wizard : UserControl
    {
        private readonly Panel header = new Panel { Dock = DockStyle.Top, Height = 60 };
        private readonly Label caption = new Label { Location = new Point(8, 6), AutoSize = true };
        private readonly Label description = new Label { Location = new Point(16, 28), AutoSize = true };
        private readonly Panel body = new Panel { Dock = DockStyle.Fill };
        private readonly FlowLayoutPanel footer = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
        private readonly Button backButton = new Button { Text = "< Back" };
        private readonly Button nextButton = new Button { Text = "Next >" };
        private readonly Button finishButton = new Button { Text = "Finish" };
        private readonly Button cancelButton = new Button { Text = "Cancel" };
        private readonly Button helpButton = new Button { Text = "Help" };
        private WizardPage selectedPage;

        public Wizard()
        {
            WizardPages = new WizardPageCollection(this);
            header.Controls.Add(caption);
            header.Controls.Add(description);
            footer.Controls.AddRange(new Control[] { helpButton, cancelButton, finishButton, nextButton, backButton });
            Controls.Add(body);
            Controls.Add(header);
            Controls.Add(footer);
            backButton.Click += (s, e) => GoTo(SelectedPageIndex - 1, eWizardPageChangeSource.BackButton);
            nextButton.Click += (s, e) => NextPage();
            finishButton.Click += (s, e) => Raise((p, a) => p.OnFinishButtonClick(a), FinishButtonClick);
            cancelButton.Click += (s, e) => Raise((p, a) => p.OnCancelButtonClick(a), CancelButtonClick);
            helpButton.Click += (s, e) => Raise((p, a) => p.OnHelpButtonClick(a), HelpButtonClick);
        }

        public event WizardCancelPageChangeEventHandler WizardPageChanging;
        public event CancelEventHandler FinishButtonClick;
        public event CancelEventHandler CancelButtonClick;
        public event CancelEventHandler HelpButtonClick;

        public WizardPageCollection WizardPages { get; }
        public string BackButtonText { get => backButton.Text; set => backButton.Text = value; }
        public string ButtonStyle { get; set; }
        public int FinishButtonTabIndex { get; set; }
        public eWizardFormAcceptButton FormAcceptButton { get; set; }
        /// <summary>
        /// These styles are kept but never applied in this stub, whereas DotNetBar paints the
        /// footer and header with them.
        /// </summary>
        public ElementStyle FooterStyle { get; } = new ElementStyle();
        public ElementStyle HeaderStyle { get; } = new ElementStyle();
        public Font HeaderCaptionFont { get => caption.Font; set => caption.Font = value; }
        public Font HeaderDescriptionFont { get => description.Font; set => description.Font = value; }
        /// <summary>
        /// Stored only: the description always sits at a fixed offset in this stub, while DotNetBar
        /// indents it by this value.
        /// </summary>
        public int HeaderDescriptionIndent { get; set; }
        public string LicenseKey { get; set; }

        public WizardPage SelectedPage
        {
            get { return selectedPage; }
            set { ShowPage(value); }
        }

        public int SelectedPageIndex
        {
            get { return selectedPage == null ? -1 : WizardPages.IndexOf(selectedPage); }
            set { GoTo(value, eWizardPageChangeSource.Code); }
        }

        /// <summary>Next as its button does: the page may cancel, then the move to the following page.</summary>
        public void NextPage()
        {
            var args = new CancelEventArgs();
            selectedPage?.OnNextButtonClick(args);
            if (!args.Cancel)
                GoTo(SelectedPageIndex + 1, eWizardPageChangeSource.NextButton);
        }

        internal void PagesChanged()
        {
            if (selectedPage == null || !WizardPages.Contains(selectedPage))
                ShowPage(WizardPages.Count > 0 ? WizardPages[0] : null);
            else
                UpdateButtons();
        }

        private void GoTo(int index, eWizardPageChangeSource source)
        {
            if (index < 0 || index >= WizardPages.Count)
                return;
            var args = new WizardCancelPageChangeEventArgs(selectedPage, WizardPages[index], source);
            WizardPageChanging?.Invoke(this, args);
            if (args.Cancel)
                return;
            args.NewPage?.OnBeforePageDisplay(args);
            if (!args.Cancel)
                ShowPage(args.NewPage);
        }

        private void ShowPage(WizardPage page)
        {
            selectedPage = page;
            body.Controls.Clear();
            if (page != null)
            {
                page.Dock = DockStyle.Fill;
                page.Visible = true;
                body.Controls.Add(page);
                caption.Text = page.PageTitle;
                description.Text = page.PageDescription;
            }
            UpdateButtons();
        }

        private void UpdateButtons()
        {
            int index = SelectedPageIndex;
            backButton.Enabled = index > 0;
            nextButton.Enabled = index >= 0 && index < WizardPages.Count - 1;
        }

        private void Raise(Action<WizardPage, CancelEventArgs> pageEvent, CancelEventHandler wizardEvent)
        {
            var args = new CancelEventArgs();
            if (selectedPage != null)
                pageEvent(selectedPage, args);
            if (!args.Cancel)
                wizardEvent?.Invoke(this, args);
        }
    }
}
