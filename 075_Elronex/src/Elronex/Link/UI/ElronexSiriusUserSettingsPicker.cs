/*
 * Shows, edits and writes back a fixed set of ten user gas response-factor entries on a connected
 * instrument through a data grid. CustomInitialize(detector, api) checks through the rule helper
 * that response factors may be changed, then fills placeholder rows and binds the grid. Showing
 * the form runs TryDeviceRefresh, which reads the ten entries from the device. Editing a cell
 * marks its row Dirty, the Undo button restores it, and Update writes Dirty rows back and marks
 * them Saved. The factors and responseFactorEditData arrays are shared by index with the grid
 * rows. Each device operation opens its own IrAdapter connection at 9600 baud.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MELVATIA.StellarSeries;
using Elronex.ErrorDetection;
using Elronex.IrDA;
using Elronex.Link.Util;
using Elronex.Stellar;
using Elronex.Stellar.Data;
using Elronex.Internationalization;
using Elronex.Trace;
using Nevron.UI.WinForm.Controls;
using CallType = MELVATIA.StellarSeries.StellarInteraction.CallType;

namespace Elronex.Link.UI
{
    public class ElronexSiriusUserSettingsPicker : ElronexUI
    {
        private delegate void StringInvoker(string arg);

        /// <summary>
        /// Number of editable entries. It sets the array lengths and the row count, and gives the
        /// offset back from the end of the device list on Sirius models.
        /// </summary>
        private const int EditGasListSize = 10;
        /// <summary>
        /// Row background colours that RowChanged applies for the Dirty and Saved states.
        /// </summary>
        private static readonly Color DirtyDataColor = Color.Aqua;
        private static readonly Color SavedDataColor = Color.PapayaWhip;

        /// <summary>
        /// Stays null until a refresh reaches StartOfCustomGasList, and GridCellValueChanged
        /// ignores edits while it is null, so cells changed before the first successful read are
        /// never marked Dirty.
        /// </summary>
        private bool? isSirius = null;

        /// <summary>
        /// Serves both as the resource key for the label and as the button column's Name, so the
        /// click and paint handlers match the column by this constant, not by the localized text.
        /// </summary>
        private const string Undo = "resUndo";
        private string undoLabel = Undo;

        private const int ButtonWidth = 48;

        /// <summary>
        /// factors holds the values as last read from or saved to the device, and
        /// responseFactorEditData holds the editable wrappers bound to the grid; index i in both is
        /// grid row i.
        /// </summary>
        private ResponseFactor[] factors;
        private ResponseFactorEditData[] responseFactorEditData;

        /// <summary>
        /// Counts the columns added by AddButtonColumn, so SizeForm can give them a fixed width and
        /// split the rest among the bound columns.
        /// </summary>
        private int buttonCols = 0;        

        private NButton btRefresh;
        private NButton btUpdate;
        private DataGridView grid;
        private NButton btClose;
        private Label lblRecordTally;
        private IContainer components = null;

        public ElronexSiriusUserSettingsPicker()
        {
            InitializeComponent();
            CustomInitialize();
        }

        private void CustomInitialize()
        {
            Text = "";
        }

        /// <summary>
        /// Fills zero-valued placeholders named USER0 to USER9 so the grid has ten rows before the
        /// device is read. The Undo column is added after binding, so it follows the bound property
        /// columns.
        /// </summary>
        private void InitData()
        {
            undoLabel = ResourceStrings.GetString(Undo);
            factors = new ResponseFactor[EditGasListSize];
            for (int i = 0; i < EditGasListSize; ++i)
            {
                factors[i] = new ResponseFactor(0, String.Format("USER{0}", i), 0.0f, 0.0f, 0.0f);
            }

            responseFactorEditData = new ResponseFactorEditData[EditGasListSize];
            // Must run after factors is filled and before DataSource is set, because it builds
            // each wrapper from factors[i].
            GetEditData();
            grid.DataSource = responseFactorEditData;
            AddButtonColumn("resUndo");

            grid.DataError += GridDataError;
            grid.CellClick += GridCellClick;
            grid.CellPainting += GridCellPainting;
            grid.Columns[0].HeaderText = ResourceStrings.GetString("resGas");
            grid.Columns[0].ToolTipText = "A-Z, 0-9, \u00A0! \" # $ % & \' ( ) * + , - . / : ; < = > ? @ [ \\ ] ^ _ space";
            grid.Columns[1].DefaultCellStyle.Format = "N2";
            grid.Columns[2].DefaultCellStyle.Format = "N2";

            btClose.Text = ResourceStrings.GetString("resClose");
            btRefresh.Text = ResourceStrings.GetString("resRefresh");
            btUpdate.Text = ResourceStrings.GetString("resUpdate");

            // SizeForm reads Rows[0].Height, so it needs the rows bound just above.
            SizeForm();
        }

        /// <summary>
        /// Subscribing at all stops the DataGridView from showing its default error dialog when a
        /// cell value cannot be converted.
        /// </summary>
        private void GridDataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // don't want to do anything here
        }

        /// <summary>
        /// Opens its own connection and reads the instrument info. The grid is set up only when the
        /// rule helper allows response-factor changes for this detector. A null api or a failed
        /// call returns false and leaves the grid unbound.
        /// </summary>
        public override bool CustomInitialize(Detector.GasDetector detector, IDeviceApi api)
        {
            bool isGood = false;
            if (api != null)
            {
                using (var com = IrAdapter.New())
                {
                    com.ChangeBaud(9600);
                    com.Open();

                    var instrumentInfoReturn = api.CallEx<InstrumentInfo>(CallType.GetAsciiNameSiteSerial, new ParameterlessCall(), InstrumentInfo.Deserialize, com);
                    if (instrumentInfoReturn.Item1)
                    {
                        InstrumentInfo instrumentInfo = instrumentInfoReturn.Item2;
                        isGood = global::Elronex.Stellar.DeviceRuleHelper.CanChangeResponseFactors(detector, instrumentInfo);
                        if (isGood) InitData();
                    }
                }
            }
            return isGood;
        }

        /// <summary>
        /// On Sirius models the editable entries are the last ten of the device list, so with total
        /// 40 the start is 30 and entries 30 to 39 are used. Other models start at 0. The model
        /// flag is stored for later clipping.
        /// </summary>
        private int StartOfCustomGasList(Model model, int total)
        {
            isSirius = IsSirius(model);
            return isSirius.Value ? total - EditGasListSize : 0;
        }

        /// <summary>
        /// Gives each button column ButtonWidth and divides the remaining width evenly among the
        /// other columns. For example, with width 616 (maxWidth 614), three bound columns and one
        /// button, each bound column gets (614 - 48) / 3 = 188. The grid is made eleven rows tall,
        /// room for the ten rows plus about one more for the header.
        /// </summary>
        private void SizeForm()
        {
            var total = grid.ColumnCount;
            var maxWidth = grid.Width - 2;

            grid.Height = 11 * grid.Rows[0].Height;

            // Any exception here, such as division by zero when every column is a button column,
            // is swallowed and the column widths are left as they were.
            try
            {
                var columnWidth = (maxWidth - (buttonCols * ButtonWidth)) / (total - buttonCols);
                foreach (var column in grid.Columns)
                {
                    if (column is DataGridViewButtonColumn) (column as DataGridViewButtonColumn).Width = ButtonWidth;
                    else (column as DataGridViewColumn).Width = columnWidth;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Replaces every wrapper with a fresh one built from the matching factors entry.
        /// </summary>
        public void GetEditData()
        {
            for (int i = 0; i < EditGasListSize; ++i)
            {
                responseFactorEditData[i] = new ResponseFactorEditData(factors[i]);
            }
        }

        /// <summary>
        /// The name argument becomes the column Name, and the handlers compare it with Undo. Silver
        /// matches the inactive look that RowChanged uses for non-Dirty rows.
        /// </summary>
        private void AddButtonColumn(string name)
        {
            var hidden = new DataGridViewButtonColumn();
            hidden.HeaderText = undoLabel;
            hidden.Text = undoLabel;
            hidden.UseColumnTextForButtonValue = true;
            hidden.Name = name;
            hidden.CellTemplate.Style.BackColor = Color.Silver;
            grid.Columns.Add(hidden);

            ++buttonCols;
        }

        private void GridCellClick(object sender, DataGridViewCellEventArgs e)
        {
            var column = grid.Columns[e.ColumnIndex];
            if (e.RowIndex < 0) return;
            // Header clicks (RowIndex -1) and rows that are not Dirty do nothing, so Undo only
            // acts on rows with unsaved edits.
            if (responseFactorEditData[e.RowIndex].EditState != ResponseFactorEditState.Dirty) return;

            if (column.Name == Undo)
            {
                responseFactorEditData[e.RowIndex].RestoreFromSource();
                RowChanged(e.RowIndex, ResponseFactorEditState.Fresh);
            }
        }

        /// <summary>
        /// For rows that are not Dirty, the Undo cell is painted as flat grey text so the button
        /// looks disabled. Dirty rows fall through to the grid's normal button painting.
        /// </summary>
        private void GridCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            var column = grid.Columns[e.ColumnIndex];
            if (column is DataGridViewButtonColumn)
            {
                if (e.RowIndex < 0) return;
                if (responseFactorEditData[e.RowIndex].EditState == ResponseFactorEditState.Dirty) return;
                if (column.Name == Undo)
                {
                    DrawHiddenButton(e);
                }
            }
        }

        /// <summary>
        /// Only changes colours. Callers set EditState themselves, so the two must be kept in step.
        /// The Undo cell turns white only while the row is Dirty, which marks it as active.
        /// </summary>
        private void RowChanged(int rowIndex, ResponseFactorEditState editState)
        {
            var row = grid.Rows[rowIndex];
            switch (editState)
            {
                case ResponseFactorEditState.Dirty:
                    row.DefaultCellStyle.BackColor = DirtyDataColor;
                    row.Cells[Undo].Style.BackColor = Color.White;
                    break;
                case ResponseFactorEditState.Fresh:
                    row.DefaultCellStyle.BackColor = grid.RowsDefaultCellStyle.BackColor;
                    row.Cells[Undo].Style.BackColor = Color.Silver;
                    break;
                case ResponseFactorEditState.Saved:
                    row.DefaultCellStyle.BackColor = SavedDataColor;
                    row.Cells[Undo].Style.BackColor = Color.Silver;
                    break;
            }
        }

        private void DrawHiddenButton(DataGridViewCellPaintingEventArgs e)
        {

            using (Brush gridBrush = new SolidBrush(grid.GridColor))
            {
                using (Brush backColorBrush = new SolidBrush(e.CellStyle.BackColor))
                {
                    using (Pen gridLinePen = new Pen(gridBrush))
                    {

                        // Erase the cell.
                        e.Graphics.FillRectangle(backColorBrush, e.CellBounds);

                        // Draw the bottom border of the cell.
                        e.Graphics.DrawLine(gridLinePen, e.CellBounds.Left,
                            e.CellBounds.Bottom - 1, e.CellBounds.Right - 1,
                            e.CellBounds.Bottom - 1);

                        // Draw the right border of the cell.
                        e.Graphics.DrawLine(gridLinePen, e.CellBounds.Right - 1,
                            e.CellBounds.Top, e.CellBounds.Right - 1,
                            e.CellBounds.Bottom);

                        // Draw the text content of the cell.
                        if (e.Value != null)
                        {
                            e.Graphics.DrawString((String)e.Value, e.CellStyle.Font,
                                Brushes.DarkGray, e.CellBounds.X + 2,
                                e.CellBounds.Y + 2, StringFormat.GenericDefault);
                        }

                        // Marking the event handled stops the grid from drawing the real button
                        // over this flat version.
                        e.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Ignores header rows and any change made before the model is known. The row is passed
        /// with the model flag to Clip before being marked Dirty and recoloured.
        /// </summary>
        private void GridCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0) return;

            if (!isSirius.HasValue) return;

            ResponseFactorEditData.Clip(responseFactorEditData[e.RowIndex], isSirius.Value);

            responseFactorEditData[e.RowIndex].EditState = ResponseFactorEditState.Dirty;
            RowChanged(e.RowIndex, ResponseFactorEditState.Dirty);
        }

        /// <summary>
        /// Greys the grid text while working and restores it in finally. A fresh api is taken from
        /// the new connection. It reads the model, checks permission, sets the title to the
        /// instrument name, reads the entry count, then reads ten entries from the computed start.
        /// Any failure is logged and returns false. If permission is refused, it returns true
        /// without touching the data.
        /// </summary>
        private bool DeviceRefresh()
        {
            bool isGood = true;
            Color foreColor = grid.ForeColor;
            try
            {
                grid.ForeColor = Color.Gray;
                using (var com = IrAdapter.New())
                {
                    com.ChangeBaud(9600);
                    com.Open();
                    var api = StellarDeviceBase.GetApi(com);

                    var modelReturn = api.CallEx<Model>(CallType.GetModelSoftwareVersion, new ParameterlessCall(), Model.Deserialize, com);
                    // Throwing sends a failed call down the same logging path as any other error.
                    if (!modelReturn.Item1) throw new Exception("GetModelSoftwareVersion");

                    string instrumentName;
                    if (AllowRf(modelReturn.Item2, api, com, out instrumentName))
                    {
                        Text = instrumentName;

                        var infoReturn = api.CallEx<ResponseFactorInfo>(CallType.GetPidRfInfo, new ParameterlessCall(), ResponseFactorInfo.Deserialize, com);
                        if (!infoReturn.Item1) throw new Exception("GetPidRfInfo");

                        var total = infoReturn.Item2.Count;
                        var start = StartOfCustomGasList(modelReturn.Item2, total);

                        for (int i = 0; i < EditGasListSize; ++i)
                        {
                            // The device index is i + start cast to byte, so with start 30 the
                            // indices run from 30 to 39. If a later entry fails validation, rows
                            // already read stay replaced.
                            factors[i] = api.CallEx<ResponseFactor>(CallType.GetPidRf, new ResponseFactorIndexParameter((byte)(i + start)), ResponseFactor.Deserialize, com).Item2;
                            responseFactorEditData[i] = new ResponseFactorEditData(factors[i]);
                            if (!responseFactorEditData[i].IsValid()) throw new Exception("invalid data");

                            RowChanged(i, ResponseFactorEditState.Fresh);
                        }
                    }
                }
                // The grid is still bound to the same array whose elements were replaced, so a
                // repaint is enough to show the new values.
                grid.Refresh();
            }
            catch (Exception ex)
            {
                Logger.WriteLine(String.Format("{0} \n {1}", ex.Message, ex.StackTrace));
                isGood = false;
            }
            finally
            {
                grid.ForeColor = foreColor;
            }
            return isGood;
        }

        /// <summary>
        /// Rows that are not Dirty count as success and make no device call. UpdateToSource runs
        /// before the parameter is built from factors[i]. On success, factors[i] is replaced with
        /// the values the device sends back and the row becomes Saved. A refusal returns false and
        /// leaves the row Dirty.
        /// </summary>
        private bool RowUpdate(int i, IDeviceApi api, ISerialCommunicator communicator)
        {
            if (responseFactorEditData[i].EditState != ResponseFactorEditState.Dirty) return true;
            responseFactorEditData[i].UpdateToSource();

            var parameter = new ResponseFactorParameter(
                AddOrChange.Change,
                factors[i].ResponseFactorTag,
                factors[i].Name,
                factors[i].Bulb1,
                factors[i].Bulb2,
                factors[i].Bulb3);

            var returned = api.CallEx<ResponseFactorParameter>(CallType.SetPidRf, parameter, ResponseFactorParameter.Deserialize, communicator);
            if (!returned.Item1) return false;

            var saved = returned.Item2;
            factors[i] = new ResponseFactor(saved.ResponseFactorTag, saved.Name, saved.Bulb1, saved.Bulb2, saved.Bulb3);
            responseFactorEditData[i].EditState = ResponseFactorEditState.Saved;
            RowChanged(i, ResponseFactorEditState.Saved);

            return true;
        }

        /// <summary>
        /// Uses the same connection pattern as DeviceRefresh. All ten rows are attempted even after
        /// one fails, so a partial write is possible. Any exception aborts the remaining rows and
        /// is logged.
        /// </summary>
        private bool DeviceUpdate()
        {
            bool isGood = true;
            Color foreColor = grid.ForeColor;
            try
            {
                grid.ForeColor = Color.Gray;
                using (var com = IrAdapter.New())
                {
                    com.ChangeBaud(9600);
                    com.Open();
                    var api = StellarDeviceBase.GetApi(com);

                    var modelReturn = api.CallEx<Model>(CallType.GetModelSoftwareVersion, new ParameterlessCall(), Model.Deserialize, com);

                    string instrumentName;
                    if (AllowRf(modelReturn.Item2, api, com, out instrumentName))
                    {
                        // Update rows that have changed
                        for (int i = 0; i < EditGasListSize; ++i)
                        {
                            // Rows are written one at a time over the same connection. A refused
                            // row or an exception makes the whole update report failure.
                            if (!RowUpdate(i, api, com)) isGood = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLine(String.Format("{0} \n {1}", ex.Message, ex.StackTrace));
                isGood = false;
            }
            finally
            {
                grid.ForeColor = foreColor;
            }
            return isGood;
        }

        /// <summary>
        /// Shows a failure or success dialog depending on whether every row reached the device. The
        /// cursor is reset before each dialog.
        /// </summary>
        private void BtUpdateClick(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            if (!DeviceUpdate())
            {
                Cursor.Current = Cursors.Arrow;
                DialogHelper.ShowUpdateFailureDialog(this)
                .Show(this);
                return;
            }

            DialogHelper.ShowUpdateSuccessDialog(this)
                .Show(this);

            Cursor.Current = Cursors.Arrow;
        }

        private void BtRefreshClick(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            TryDeviceRefresh();
            Cursor.Current = Cursors.Arrow;
        }

        /// <summary>
        /// Update stays disabled unless a refresh succeeds, so edits cannot be written until the
        /// device has been read successfully at least once.
        /// </summary>
        private void TryDeviceRefresh()
        {
            btUpdate.Enabled = false;
            if (DeviceRefresh()) btUpdate.Enabled = true;
            else
            {
                Cursor.Current = Cursors.Arrow;
                DialogHelper.ShowUpdateFailureDialog(this)
                    .Show(this);
            }
        }

        private void BtCloseClick(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Reads the device as soon as the form first appears.
        /// </summary>
        private void ElronexSiriusUserSettingsPickerShown(object sender, EventArgs e)
        {
            TryDeviceRefresh();
        }

        /// <summary>
        /// Returns the instrument name through the out parameter for the window title. This
        /// overload checks the rule against the model, not against the detector used in
        /// CustomInitialize.
        /// </summary>
        private bool AllowRf(Model model, IDeviceApi api, ISerialCommunicator communicator, out string instrumentName)
        {
            var instrumentInfoReturn = api.CallEx<InstrumentInfo>(CallType.GetAsciiNameSiteSerial, new ParameterlessCall(), InstrumentInfo.Deserialize, communicator);
            InstrumentInfo instrumentInfo = instrumentInfoReturn.Item2;
            instrumentName = instrumentInfo.Name;
            return DeviceRuleHelper.CanChangeResponseFactors(model, instrumentInfo);
        }

        /// <summary>
        /// Disposes the designer container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the designer layout. CellValueChanged is hooked here, before InitData binds the
        /// grid, so that handler depends on the isSirius guard.
        /// </summary>
        private void InitializeComponent()
        {
            btRefresh = new NButton();
            btUpdate = new NButton();
            grid = new DataGridView();
            btClose = new NButton();
            lblRecordTally = new Label();
            ((ISupportInitialize)grid).BeginInit();
            SuspendLayout();

            btRefresh.Location = new Point(16, 424);
            btRefresh.Margin = new Padding(4);
            btRefresh.Name = "btRefresh";
            btRefresh.Size = new Size(200, 33);
            btRefresh.TabIndex = 0;
            btRefresh.Text = "Refresh";
            btRefresh.UseVisualStyleBackColor = false;
            btRefresh.Click += BtRefreshClick;

            btUpdate.Location = new Point(224, 424);
            btUpdate.Margin = new Padding(4);
            btUpdate.Name = "btUpdate";
            btUpdate.Size = new Size(200, 33);
            btUpdate.TabIndex = 1;
            btUpdate.Text = "Update";
            btUpdate.UseVisualStyleBackColor = false;
            btUpdate.Click += BtUpdateClick;

            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            grid.Location = new Point(16, 16);
            grid.Margin = new Padding(4);
            grid.MultiSelect = false;
            grid.Name = "grid";
            grid.RowHeadersVisible = false;
            grid.Size = new Size(616, 387);
            grid.TabIndex = 3;
            grid.CellValueChanged += GridCellValueChanged;

            btClose.Location = new Point(431, 424);
            btClose.Margin = new Padding(4);
            btClose.Name = "btClose";
            btClose.Size = new Size(200, 33);
            btClose.TabIndex = 4;
            btClose.Text = "Close";
            btClose.UseVisualStyleBackColor = false;
            btClose.Click += BtCloseClick;

            lblRecordTally.AutoSize = true;
            lblRecordTally.Location = new Point(16, 473);
            lblRecordTally.Margin = new Padding(4, 0, 4, 0);
            lblRecordTally.Name = "lblRecordTally";
            lblRecordTally.Size = new Size(0, 17);
            lblRecordTally.TabIndex = 6;

            AutoScaleDimensions = new SizeF(8f, 17f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(647, 475);
            Controls.Add(lblRecordTally);
            Controls.Add(btClose);
            Controls.Add(grid);
            Controls.Add(btUpdate);
            Controls.Add(btRefresh);
            Margin = new Padding(4);
            Name = "ElronexSiriusUserSettingsPicker";
            Text = "ElronexSiriusUserSettingsPicker";
            Shown += ElronexSiriusUserSettingsPickerShown;
            ((ISupportInitialize)grid).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

    }
}
