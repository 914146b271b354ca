/*
 * Lets the user view and change a few saved settings: debug logging, advanced planting import,
 * skipping repository synchronization, and a minimum job area. Load copies Settings.Default into
 * the controls and converts the stored square-metre area into the unit chosen in the combo box.
 * When the dialog is closed with OK, FormClosing first validates the input and can cancel the
 * close. FormClosed then converts the area back to square metres and saves every setting. The
 * static _uoms table serves both directions of the conversion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Globalization;

using VelviVia.Properties;

namespace VelviVia
{
    public partial class AdvancedSetupForm : Form
    {
        /// <summary>
        /// Whether the skip-synchronization option is shown; when false the check box is hidden and
        /// its confirmation prompt is not asked.
        /// </summary>
        private bool _showNoSync = true;

        /// <summary>
        /// Area filter as loaded from settings, in square metres; FormClosing compares the edited
        /// value against it to decide whether to show the reload notice.
        /// </summary>
        private double _dAreaFilter_Initial = Double.MinValue;

        public AdvancedSetupForm(bool bMetric, bool showNoSync)
        {
            InitializeComponent();

            _showNoSync = showNoSync;
        }

        private void AdvancedSetupForm_Load(object sender, EventArgs e)
        {
            chkDebug.Checked = Settings.Default.LogDebug;
            chkAdvancedPlanting.Checked = Settings.Default.ImportAdvancedPlanting;
            chkSkipSync.Checked = Settings.Default.NoSynchronize;
            chkSkipSync.Visible = _showNoSync;

            _dAreaFilter_Initial = Settings.Default.AreaFilter;
            tboxAreaFilter.Text = _dAreaFilter_Initial.ToString();

            // The saved display unit is stored as a number and cast to the enum; a number matching
            // no entry falls back to hectares.
            UnitOfMeasure uomFilter = _uoms.FirstOrDefault(u => u.Type == (UnitTypeEnum)Settings.Default.AreaFilterDisplayUnits);
            if (uomFilter == null)
            {
                uomFilter = _uoms.FirstOrDefault(u => u.Type == UnitTypeEnum.Hectares);
            }

            // Binding to _uoms makes each item a UnitOfMeasure, so IndexOf finds the chosen entry,
            // and SelectedValue later yields its Type through the designer's ValueMember.
            cbAreaFilterUnits.DataSource = _uoms;
            cbAreaFilterUnits.SelectedIndex = (uomFilter == null) ? -1 : cbAreaFilterUnits.Items.IndexOf(uomFilter);

            double dAreaFilter = _dAreaFilter_Initial;
            // Non-finite stored values are shown as zero.
            if (Double.IsInfinity(dAreaFilter) || Double.IsNaN(dAreaFilter))
            {
                dAreaFilter = 0.0;
            }
            // Converts square metres to the display unit: the default 1000 sq. m shown in hectares
            // is 1000 × 0.0001 = 0.1.
            dAreaFilter *= uomFilter.Conversion;
            tboxAreaFilter.Text = dAreaFilter.ToString();
        }

        /// <summary>
        /// Runs only after FormClosing has let the close go ahead, so on OK the text has already
        /// parsed to a finite number and a unit is selected.
        /// </summary>
        private void AdvancedSetupForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                double dAreaFilter = Double.NaN;
                try
                {
                    dAreaFilter = Double.Parse(tboxAreaFilter.Text);
                }
                catch
                {
                    dAreaFilter = 0.0;
                }
                if (!Double.IsInfinity(dAreaFilter) && !Double.IsNaN(dAreaFilter))
                {
                    UnitTypeEnum? unitType = cbAreaFilterUnits.SelectedValue as UnitTypeEnum?;
                    if (unitType != null)
                    {
                        UnitOfMeasure uomFilter = _uoms.FirstOrDefault(u => u.Type == unitType);
                        if (uomFilter != null)
                        {
                            // Converts back to square metres, for example 0.1 ha / 0.0001 = 1000;
                            // a zero factor is treated as 1 so the division cannot be by zero.
                            dAreaFilter /= (uomFilter.Conversion == 0.0) ? 1.0 : uomFilter.Conversion;
                            Settings.Default.AreaFilter = dAreaFilter;

                            Settings.Default.AreaFilterDisplayUnits = (int)uomFilter.Type;
                        }
                    }
                }

                Settings.Default.LogDebug = chkDebug.Checked;
                Settings.Default.ImportAdvancedPlanting = chkAdvancedPlanting.Checked;
                Settings.Default.NoSynchronize = chkSkipSync.Checked;

                // Nothing is saved when the dialog is cancelled.
                Settings.Default.Save();
            }
        }

        /// <summary>
        /// Validates on OK before the form closes; setting e.Cancel keeps the dialog open so the
        /// user can correct the input.
        /// </summary>
        private void AdvancedSetupForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                double dAreaFilter = Double.NaN;
                try
                {
                    dAreaFilter = Double.Parse(tboxAreaFilter.Text);
                }
                catch
                {
                    dAreaFilter = Double.NaN;
                }
                if (Double.IsInfinity(dAreaFilter) || Double.IsNaN(dAreaFilter))
                {
                    MessageBox.Show("Enter a valid value for the minimum job area.", this.Text,
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    e.Cancel = true;
                    return;
                }

                UnitTypeEnum? unitType = cbAreaFilterUnits.SelectedValue as UnitTypeEnum?;
                if (unitType == null)
                {
                    MessageBox.Show("Select a valid unit of measure for the minimum area.", this.Text,
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    e.Cancel = true;
                    return;
                }

                // The confirmation is asked only when the option is visible; answering No keeps
                // the dialog open.
                if (_showNoSync && chkSkipSync.Checked == true)
                {
                    if (MessageBox.Show(
                        "Warning: Skipping synchronization means that any data that " +
                            "gets read in will not necessarily match data that is already on your display." +
                            "In order to avoid duplicate data on your display, be sure to clear all data from the display before" +
                            " utilizing data written from this software.\n\n" +
                            "Are you sure you want to skip repository synchronization?",
                        this.Text,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        e.Cancel = true;
                        return;
                    }
                }

                // The stored area is in square metres; the text box is in the chosen unit.
                if (dAreaFilter / _uoms.First(u => u.Type == unitType).Conversion != _dAreaFilter_Initial)
                {
                    // Informational only; it does not cancel the close.
                    MessageBox.Show("The CN1 needs to be reloaded before the filter change takes effect.", this.Text,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        private void tboxAreaFilter_KeyPress(object sender, KeyPressEventArgs e)
        {
            TextBox tbox = sender as TextBox;
            if (tbox == null)
            {
                e.Handled = true;
                return;
            }

            // The accepted decimal separator follows the current culture, which is also what
            // Double.Parse uses.
            char cDecimal = Convert.ToChar(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);

            // Control keys such as Backspace pass through; all other characters except digits and
            // the separator are discarded.
            if (!Char.IsControl(e.KeyChar) && !Char.IsDigit(e.KeyChar) && (e.KeyChar != cDecimal))
            {
                e.Handled = true;
                return;
            }

            if (e.KeyChar == cDecimal)
            {
                // A second separator is rejected unless the existing one lies inside the selection
                // that this keypress will replace.
                if (tbox == null || tbox.Text.Any(c => c == cDecimal) &&
                    tbox.Text.Remove(tbox.SelectionStart, tbox.SelectionLength).Any(c => c == cDecimal))
                {
                    e.Handled = true;
                }
            }

            return;
        }

        private enum UnitTypeEnum
        {
            SquareMeters = 0,
            Hectares = 1,
            Acres = 2,
        }

        private class UnitOfMeasure
        {
            public UnitTypeEnum Type { get; set; }
            public string Name { get; set; }
            public double Conversion { get; set; }
        }

        /// <summary>
        /// Conversion is the number of display units per square metre; Load multiplies by it and
        /// FormClosed divides by it.
        /// </summary>
        private static List<UnitOfMeasure> _uoms = new List<UnitOfMeasure>()
        {
            new UnitOfMeasure() { Type = UnitTypeEnum.SquareMeters, Name = "sq. m", Conversion = 1.0 },
            new UnitOfMeasure() { Type = UnitTypeEnum.Hectares, Name = "ha", Conversion = 0.0001 },
            new UnitOfMeasure() { Type = UnitTypeEnum.Acres, Name = "ac", Conversion = 0.000247105163015276 },
        };
    }
}
