using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Windows.Forms;
using ValreVex.AutoPilot.Logging;

namespace ValreVex.AutoPilot.Dialogs
{
    /// <summary>
    /// Export Logged Data (Tools): writes the rows of one table of the live log database, logged
    /// between two dates, to a text file: a heading line of the table's fields, then one line per
    /// row, quoted and separated as the text log writes them.
    /// </summary>
    internal partial class ExportDialog : Form
    {
        public ExportDialog()
        {
            InitializeComponent();
            cboTable.Items.AddRange(new object[] { DatabaseTables.TelemetryTable, DatabaseTables.StatusChangeTable, DatabaseTables.EventTable,
                DatabaseTables.AlarmTable, DatabaseTables.VirtualTelemetryTable, DatabaseTables.VirtualStatusChanges });
            cboTable.SelectedIndex = 0;
            dtpFrom.Value = DateTime.Today.AddMonths(-1);
            dtpTo.Value = DateTime.Today;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (var dialog = new SaveFileDialog())
            {
                dialog.Filter = "CSV Files (*.csv)|*.csv|Text Files (*.txt)|*.txt";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    txtFile.Text = dialog.FileName;
                }
            }
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            if (txtFile.Text.Trim().Length == 0)
            {
                MessageBox.Show(this, "Please choose the export file.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            Cursor = Cursors.WaitCursor;
            try
            {
                int rows = Export(txtFile.Text.Trim(), (string)cboTable.SelectedItem, dtpFrom.Value.Date, dtpTo.Value.Date.AddDays(1));
                lblStatus.Text = string.Format("{0} rows exported.", rows);
            }
            catch (Exception ex)
            {
                lblStatus.Text = "";
                MessageBox.Show(this, "Unable to export the logged data." + "\r\n" + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Writes the table's rows whose UTCDateTime is from <paramref name="from"/> up to, not
        /// including, <paramref name="to"/>, oldest first, and returns how many were written.
        /// </summary>
        private static int Export(string fileName, string table, DateTime from, DateTime to)
        {
            SqliteDatabase database = Logger.Instance.PrimaryDatabase;
            int rows = 0;
            using (IDatabaseConnectionManager connection = database.CreateConnection())
            using (SQLiteCommand command = database.CreateCommand(connection,
                string.Format("SELECT * FROM {0} WHERE UTCDateTime >= @From AND UTCDateTime < @To ORDER BY UTCDateTime", table)))
            using (StreamWriter writer = new StreamWriter(fileName, false))
            {
                command.Parameters.Add("@From", DbType.DateTime).Value = from;
                command.Parameters.Add("@To", DbType.DateTime).Value = to;
                using (database.CreateReaderLock())
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    string[] fields = new string[reader.FieldCount];
                    for (int i = 0; i < fields.Length; i++)
                    {
                        fields[i] = "\"" + reader.GetName(i) + "\"";
                    }
                    writer.WriteLine(string.Join(TextDatabase.SeparatorString, fields));
                    while (reader.Read())
                    {
                        for (int i = 0; i < fields.Length; i++)
                        {
                            object value = reader.GetValue(i);
                            if (value is DateTime)
                            {
                                fields[i] = TextDatabase.GetTimestampString((DateTime)value);
                            }
                            else if (value is string)
                            {
                                fields[i] = "\"" + value + "\"";
                            }
                            else
                            {
                                fields[i] = value.ToString();
                            }
                        }
                        writer.WriteLine(string.Join(TextDatabase.SeparatorString, fields));
                        rows++;
                    }
                }
            }
            return rows;
        }
    }
}
