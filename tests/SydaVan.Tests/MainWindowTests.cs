using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SydaVan.Engine.Dps.Params;
using SydaVan.NorneNia.License;
using Xunit;

namespace SydaVan.Tests
{
    /// <summary>
    /// The main window's dialogs and controls, each created and used as fmMain uses it (its constructor's licence
    /// check refuses here, so the tests begin behind it). Message boxes and nested dialogs are answered by closing
    /// them; their texts are kept.
    /// </summary>
    public class MainWindowTests
    {
        static T Field<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

        static void Click(object o, string handler) =>
            o.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, new object[] { o, EventArgs.Empty });

        /// <summary>Runs the steps on an STA thread; forms it opens, other than the kept ones, are closed as they open.</summary>
        static List<string> OnUiThread(Action steps, params Form[] kept)
        {
            var closed = new List<string>();
            Exception failure = null;
            var thread = new Thread(() =>
            {
                var timer = new System.Windows.Forms.Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => !f.InvokeRequired && !kept.Contains(f)).ToList())
                    {
                        var text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                        closed.Add(form.GetType().Name + ": " + (text != null ? text.GetValue(form) : form.Text));
                        form.Close();
                    }
                };
                timer.Start();
                try
                {
                    steps();
                }
                catch (Exception e)
                {
                    failure = e;
                }
                timer.Dispose();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (failure != null)
                throw new Exception("UI thread failed", failure);
            return closed;
        }

        [Fact]
        public void ActivationDialogRefusesAProductKey()
        {
            frmActivate dialog = null;
            var closed = OnUiThread(() =>
            {
                dialog = new frmActivate(LicenseData.CreateLicense(false, null), null, (s, t) => { });
                Field<TextBox>(dialog, "txtPKey").Text = "ABCD-EFGH-IJKL";
                Click(dialog, "bActivate_Click");
            });
            Assert.Equal(LicenseStatus.Unlicensed, dialog.ActivateLicenseStatus);
            Assert.False(dialog.LimeLmLicense.IsActivated);
            Assert.Null(dialog.Permissions);
            Assert.Contains("MessageBoxForm: Activation failed", closed);
        }

        [Fact]
        public void FloatServerDialogGetsNoLease()
        {
            FrmConfigServer dialog = null;
            var closed = OnUiThread(() =>
            {
                dialog = new FrmConfigServer(LicenseData.CreateLicense(true, null), null, (s, t) => { });
                Field<TextBox>(dialog, "txt_user1").Text = "127.0.0.1";
                Field<TextBox>(dialog, "txt_user2").Text = "13";
                Click(dialog, "btnGetFreeLicense_Click");
            });
            Assert.Equal(LicenseStatus.Unlicensed, dialog.FloatLicenseStatus);
            Assert.Null(dialog.LimeLmLicense.Permissions);
            Assert.Single(closed, c => c.StartsWith("MessageBoxForm: Failed to install licence"));
        }

        /// <summary>The start's licence question: OK with "activate" opens the activation dialog, which ends without a licence.</summary>
        [Fact]
        public void LicenceQuestionRefusesWithoutAnActivation()
        {
            var settings = new DpsSystemSettings();
            bool typeChosen = false;
            frmLicenseQueryBox question = null;
            var closed = OnUiThread(() =>
            {
                question = new frmLicenseQueryBox("s40379", ref settings, LicenseData.CreateLicense(false, null), (s, t) => typeChosen = true);
                Click(question, "button1_Click");
            });
            Assert.Equal(DialogResult.Cancel, question.DialogResult);
            Assert.False(typeChosen);
            Assert.Equal("frmActivate", closed[0].Split(':')[0]);
            Assert.Equal("MessageBoxForm: s36687", closed[1]);
        }
    }
}
