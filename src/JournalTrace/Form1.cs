/*
 * Loads a JSON journal from a chosen path, lists one grid row per record, and shows a fuller text
 * view of the selected row. btnBrowse_Click only fills the path box. btnLoad_Click reads and
 * deserializes the file into journalBody and rebuilds the grid. RecordGridView_SelectionChanged
 * reads journalBody back by row position to fill txtDetails, so grid rows and Records must stay in
 * the same order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Security;

namespace JournalTrace
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Only sets the path text; nothing is read until Load is pressed, so a typed path works
        /// the same way.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog()
            {
                Filter = "JSON files (*.json)|*.json",
                Title = "Select a JSON file"
            })
            {
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    txtJournalPath.Text = ofd.FileName;
                }
            }
        }
        /// <summary>
        /// Holds the last journal that deserialized. A failed read or parse keeps the previous
        /// journal and its grid rows, because the throwing steps run before the assignment and
        /// before Rows.Clear.
        /// </summary>
        private JournalBody journalBody;
        private void btnLoad_Click(object sender, EventArgs e)
        {
            string filePath = txtJournalPath.Text;

            // A missing or empty path stops here without touching the grid or journalBody.
            if (!File.Exists(filePath))
            {
                MessageBox.Show("File not found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            try
            {
                string jsonContent = File.ReadAllText(filePath);
                // Default options match keys case-sensitively against the JsonPropertyName
                // attributes. A file holding just null gives a null journalBody, which ends in the
                // no-records message.
                journalBody = System.Text.Json.JsonSerializer.Deserialize<JournalBody>(jsonContent);

                RecordGridView.Rows.Clear();

                if (journalBody?.Records != null && journalBody.Records.Count > 0)
                {
                    // Display numbers start at 1, while the selection handler uses the zero-based
                    // row Index, so row "1" is Records[0].
                    int index = 1;

                    foreach (var record in journalBody.Records)
                    {
                        // All returns true for an empty dictionary, so a record with no replica
                        // sets shows Processed, while a null dictionary shows Not Yet. With two
                        // sets where one has IsDone false, the result is Not Yet.
                        bool isProcessed = record.AffectedReplicaSets?.Values.All(a => a.IsDone) ?? false;

                        // Cell order must match the eleven designer columns. Missing values fall
                        // back to "N/A" or 0. A null operations or replica set collection shows
                        // "None", while an empty one leaves the cell blank.
                        RecordGridView.Rows.Add(new object[]
                        {
                            index++,
                            record.ChangeStreamToken?.SequenceNumber ?? "N/A",
                            record.TriggerOperation ?? "N/A",
                            record.TriggerEntryID ?? "N/A",
                            record.TriggerVersion ?? "N/A",
                            record.Threshold ?? "N/A",
                            record.Operations?.Count ?? 0,
                            record.Timestamp?.Timestamp ?? 0,
                            string.Join("\n", record.Operations?.Select(op => $"EventType: {op.EventType}, EventTime: {op.EventTime}, ResourceId: {op.ResourceId}") ?? new[] { "None" }),
                            string.Join("\n", record.AffectedReplicaSets?.Values.Select(a => $"ReplicaSet: {a.ReplicaSet}, Snapshot: {a.Snapshot}, Version: {a.Version}, Uuid: {a.Uuid}, Log: {string.Join("; ", a.Log ?? new List<string>())}, IsDone: {a.IsDone}") ?? new[] { "None" }),
                            isProcessed ? "Processed" : "Not Yet" 
                        });
                        }
                }
                else
                {
                    MessageBox.Show("No records found in the journal.", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                // Any read, JSON or conversion error lands here, for example a number too large
                // for an int property.
                MessageBox.Show($"Error loading file: {ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void RecordGridView_SelectionChanged(object sender, EventArgs e)
        {
            if (RecordGridView.SelectedRows.Count > 0)
            {
                var selectedRow = RecordGridView.SelectedRows[0];

                int recordIndex = selectedRow.Index;
                // The bound check keeps a row index past the end of Records from being read; in
                // that case the details box is cleared instead.
                if (journalBody?.Records != null && recordIndex < journalBody.Records.Count)
                {
                    var selectedRecord = journalBody.Records[recordIndex];
                    var recordDetails = new System.Text.StringBuilder();

                    recordDetails.AppendLine($"Sequence: {selectedRecord.ChangeStreamToken?.SequenceNumber}");
                    recordDetails.AppendLine($"Trigger Operation: {selectedRecord.TriggerOperation}");
                    recordDetails.AppendLine($"Trigger Entry ID: {selectedRecord.TriggerEntryID}");
                    recordDetails.AppendLine($"Trigger Version: {selectedRecord.TriggerVersion}");
                    recordDetails.AppendLine($"Trigger Table: {selectedRecord.TriggerTable}");
                    recordDetails.AppendLine($"Threshold: {selectedRecord.Threshold}");
                    recordDetails.AppendLine($"Timestamp: {selectedRecord.Timestamp?.Timestamp}");
                    recordDetails.AppendLine("Operations:");

                    // Null collections are swapped for empty ones so the headings still print with
                    // nothing under them.
                    foreach (var op in selectedRecord.Operations ?? new List<AppliedOperation>())
                    {
                        recordDetails.AppendLine($"\tEvent Type: {op.EventType}, Event Time: {op.EventTime}, Resource ID: {op.ResourceId}");
                    }

                    recordDetails.AppendLine("Affected Replica Sets:");

                    foreach (var replicaSet in selectedRecord.AffectedReplicaSets?.Values ?? Enumerable.Empty<AffectedReplicaSet>())
                    {
                        recordDetails.AppendLine($"\tReplica Set: {replicaSet.ReplicaSet}, Snapshot: {replicaSet.Snapshot}, Version: {replicaSet.Version}, UUID: {replicaSet.Uuid}, Is Done: {replicaSet.IsDone}");
                        recordDetails.AppendLine($"\tLog:");

                        if (replicaSet.Log != null)
                        {
                            foreach (string logEntry in replicaSet.Log)
                            {
                                recordDetails.AppendLine($" \t\t{logEntry}");
                            }
                        }
                        else
                        {
                            // A null log prints this placeholder, while an empty list prints only
                            // the "Log:" heading.
                            recordDetails.AppendLine($"\n\tLog: no log entries");
                        }

                        recordDetails.AppendLine(); //Add a blank line between replica set entries.
                    }

                    txtDetails.Text = recordDetails.ToString();
                }
                else
                {
                    txtDetails.Text = "";
                }
            }
            else
            {
                txtDetails.Text = "";
            }
        }
    }
}
