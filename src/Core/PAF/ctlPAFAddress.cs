/*
 * Shows one address record across many text boxes, labels and a check box, all bound to the list
 * that also feeds the grid grdAddresses. Setting DataSource gives the list to the grid, then binds
 * each field control to a member whose name is fetched from PayloadLoader by number. BindControl
 * does that binding, hooks a hover handler that swaps the tooltip to the control's current text,
 * and ClearBindings undoes the text box bindings. UDPRN shows or hides one extra box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using SydaVan.Core.PAF.Indexes;

namespace SydaVan.Core.PAF
{
    [ComplexBindingProperties("DataSource", "DataMember")]
    public partial class ctlPAFAddress : UserControl
    {
        /// <summary>
        /// Both accessors go through the grid, so the grid holds the only reference to the source.
        /// </summary>
        public object DataSource
        {
            get { return grdAddresses.DataSource; }
            set
            {
                // Assigned first because BindControl reads DataSource back through the getter;
                // binding before this line would target the previous source.
                grdAddresses.DataSource = value;
                // A null source returns here without touching field bindings already on the
                // controls.
                if (value == null)
                {
                    return;
                }

                // One bound property name is shared by every field below; only chkPreferred uses a
                // different one.
                string textProperty = PayloadLoader.GetString(27582);
                BindControl(lblPreferredOut, PayloadLoader.GetString(27503), textProperty, true);
                BindControl(lblTitle, PayloadLoader.GetString(27514), textProperty, true);
                BindControl(lblMatchType, PayloadLoader.GetString(27287), textProperty, true);
                BindControl(lblCompany, PayloadLoader.GetString(102855), textProperty, true);
                BindControl(txtStreet1, PayloadLoader.GetString(102820), textProperty, true);
                BindControl(txtLeftRow2, PayloadLoader.GetString(27214), textProperty, true);
                BindControl(txtOrganisation2, PayloadLoader.GetString(27431), textProperty, true);
                BindControl(lblPostal, PayloadLoader.GetString(27367), textProperty, true);
                BindControl(txtPOBox, PayloadLoader.GetString(102754), textProperty, true);
                BindControl(txtOrganisation1, PayloadLoader.GetString(27660), textProperty, true);
                BindControl(txtBuildingName, PayloadLoader.GetString(28619), textProperty, true);
                BindControl(lblCounty1, PayloadLoader.GetString(27907), textProperty, true);
                BindControl(txtPostcode2, PayloadLoader.GetString(27688), textProperty, true);
                BindControl(txtStreet2, PayloadLoader.GetString(27705), textProperty, true);
                BindControl(txtStreet3, PayloadLoader.GetString(28162), textProperty, true);
                BindControl(txtPostTown, PayloadLoader.GetString(28253), textProperty, true);
                BindControl(lblBarcode, PayloadLoader.GetString(28211), textProperty, true);
                BindControl(txtLeftRow12, PayloadLoader.GetString(27560), textProperty, true);
                BindControl(txtBuildingNo, PayloadLoader.GetString(27573), textProperty, true);
                BindControl(txtStreet, PayloadLoader.GetString(27549), textProperty, true);
                BindControl(txtCounty2, PayloadLoader.GetString(27218), textProperty, true);
                BindControl(lblPOBox, PayloadLoader.GetString(28584), textProperty, true);
                BindControl(txtUPRN, PayloadLoader.GetString(28355), textProperty, true);
                BindControl(txtOrganisation, PayloadLoader.GetString(27463), textProperty, true);
                BindControl(lblSubBuildingName, PayloadLoader.GetString(27825), textProperty, true);
                BindControl(txtPostcode, PayloadLoader.GetString(27738), textProperty, true);
                BindControl(txtPostBarcode, PayloadLoader.GetString(28327), textProperty, true);
                BindControl(txtLocality, PayloadLoader.GetString(27893), textProperty, true);
                BindControl(txtTown, PayloadLoader.GetString(27823), textProperty, true);
                BindControl(txtTown2, PayloadLoader.GetString(27193), textProperty, true);
                BindControl(txtDependentLocality, PayloadLoader.GetString(27927), textProperty, true);
                BindControl(txtCounty, PayloadLoader.GetString(27874), textProperty, true);
                BindControl(txtSubBuildingName, PayloadLoader.GetString(28379), textProperty, true);
                BindControl(txtPreferredFullAddress, PayloadLoader.GetString(27354), textProperty, true);
                BindControl(txtBuildingNo1, PayloadLoader.GetString(27322), textProperty, true);

                // Exact type match: a subclass of List<ReturnAddress> or any other collection
                // takes the else branch, leaving the two boxes disabled and not bound to the three
                // extra members.
                if (DataSource.GetType() == typeof(List<ReturnAddress>))
                {
                    txtRightRow4.Enabled = true;
                    txtDepartment.Enabled = true;
                    BindControl(txtDepartment, PayloadLoader.GetString(102532), textProperty, true);
                    BindControl(txtRightRow4, PayloadLoader.GetString(102543), textProperty, true);
                    // chkPreferred binds its own property name rather than textProperty.
                    BindControl(chkPreferred, PayloadLoader.GetString(102558), PayloadLoader.GetString(102526), true);
                }
                else
                {
                    txtRightRow4.Enabled = false;
                    txtDepartment.Enabled = false;
                }
            }
        }

        public string DataMember
        {
            get { return grdAddresses.DataMember; }
            set { grdAddresses.DataMember = value; }
        }

        /// <summary>
        /// The value is held only in txtPostcode3's text.
        /// </summary>
        public string UDPRN
        {
            get { return txtPostcode3.Text; }
            set
            {
                // Null or empty only hides the box; text from an earlier value stays and the
                // getter still returns it.
                if (string.IsNullOrEmpty(value))
                {
                    txtPostcode3.Visible = false;
                }
                else
                {
                    txtPostcode3.Visible = true;
                    txtPostcode3.Text = value;
                }
            }
        }

        /// <summary>
        /// Binds one property of control to dataMember on the current DataSource, then adds the
        /// hover handler and a starting tooltip. With clearExisting true any earlier bindings go
        /// first, so calling it again for the same control replaces its binding rather than
        /// stacking a second one.
        /// </summary>
        private void BindControl(Control control, string dataMember, string propertyName = "Text", bool clearExisting = true)
        {
            try
            {
                if (clearExisting)
                {
                    control.DataBindings.Clear();
                }
                control.DataBindings.Add(propertyName, DataSource, dataMember);
                control.MouseHover += new EventHandler(Control_MouseHover);
                ttHint.SetToolTip(control, PayloadLoader.GetString(103143));
            }
            catch
            {
                // If Add throws, for example because dataMember is not a property of the items,
                // the exception is swallowed and the control is left with no bindings. The handler
                // and tooltip are not added then, and the remaining fields still get bound.
                control.DataBindings.Clear();
            }
        }

        /// <summary>
        /// Visits only direct children whose exact type is TextBox; labels, the check box and the
        /// grid keep their bindings. Each cleared box is also emptied so no stale value stays on
        /// screen.
        /// </summary>
        public void ClearBindings()
        {
            foreach (Control control in Controls)
            {
                if (control.GetType() == typeof(TextBox))
                {
                    control.DataBindings.Clear();
                    control.Text = "";
                }
            }
        }

        /// <summary>
        /// Replaces the fixed tooltip from BindControl with the hovered control's current text. The
        /// cast assumes the sender is a Control, which holds for every control hooked in
        /// BindControl.
        /// </summary>
        private void Control_MouseHover(object sender, EventArgs e)
        {
            Control control = (Control)sender;
            ttHint.SetToolTip(control, control.Text);
        }
    }
}
