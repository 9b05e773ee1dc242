using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// Mono's Windows Forms is not thread-safe, so the forms are driven one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JournalTrace.Tests
{
    /// <summary>
    /// Drives the real Form1 through its named controls, as a user does.
    /// </summary>
    public class Form1Tests : IDisposable
    {
        /// <summary>
        /// Journal.json must be copied to the test output directory.
        /// </summary>
        private static readonly string Journal = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Journal.json"));

        /// <summary>
        /// xUnit makes a new instance per test, so each test gets its own form and temp file.
        /// </summary>
        private readonly Form1 form = new Form1();
        private readonly string path = Path.GetTempFileName();

        public Form1Tests()
        {
            form.Show();
        }

        public void Dispose()
        {
            form.Dispose();
            File.Delete(path);
        }

        private DataGridView Grid => (DataGridView)form.Controls["RecordGridView"];

        private string Details => form.Controls["txtDetails"].Text;

        private string[] Row(int index) => Grid.Rows[index].Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)).ToArray();

        /// <summary>
        /// Clicks a button. A modal window it opens is handed to answer from a timer, which runs
        /// inside the modal loop; its title and, for a message box, its message are returned.
        /// </summary>
        private (string? title, string? message) Click(string button, Action<Form>? answer = null)
        {
            (string?, string?) seen = (null, null);
            // PerformClick blocks inside a modal loop; this timer still ticks there and polls
            // every 50 ms.
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // The modal is any visible open form other than the main one.
                    Form? modal = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form && f.Visible);
                    if (modal == null)
                    {
                        // Nothing is open yet, so keep polling.
                        return;
                    }
                    // Stopped before answering, so a later tick cannot answer the same window
                    // twice.
                    timer.Stop();
                    // The message is read from a private field by reflection and stays null for
                    // forms that are not message boxes.
                    seen = (modal.Text, modal.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(modal) as string);
                    (answer ?? (m => m.Close()))(modal);
                };
                timer.Start();
                ((Button)form.Controls[button]).PerformClick();
            }
            // Stays (null, null) when the click opened no window.
            return seen;
        }

        private (string? title, string? message) Load(string json)
        {
            File.WriteAllText(path, json);
            form.Controls["txtJournalPath"].Text = path;
            return Click("btnLoad");
        }

        [Fact]
        public void Browse_PutsTheChosenJsonFileInThePathBox()
        {
            var seen = Click("btnBrowse", dialog =>
            {
                var boxes = dialog.Controls.OfType<ComboBox>().ToList();
                Assert.Contains(boxes, b => b.Text == "JSON files (*.json)");
                // The editable combo box is the file name box.
                boxes.Single(b => b.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                dialog.Controls.OfType<Button>().Single(b => b.Text == "Open").PerformClick();
            });

            Assert.Equal("Select a JSON file", seen.title);
            Assert.Equal(path, form.Controls["txtJournalPath"].Text);
            Assert.Equal(0, Grid.Rows.Count);
        }

        [Fact]
        public void Load_AddsOneRowPerRecord_AndAReloadReplacesThem()
        {
            // A successful load opens no window.
            Assert.Equal((null, null), Load(Journal));
            Assert.Equal(2, Grid.Rows.Count);

            Load(Journal);

            // A reload replaces the rows instead of appending, so the sequence is still 1 and 2.
            Assert.Equal(new[] { "1", "2" }, Grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[0].Value)));
        }

        [Fact]
        public void Details_ShowTheSelectedWholeRow_AndAreClearedWithoutOne()
        {
            Load(Journal);

            Grid.Rows[1].Selected = true;
            // The expected line breaks follow the platform's newline.
            Assert.StartsWith("Sequence: 82655F0B\r\nTrigger Operation: delete\r\n".Replace("\r\n", Environment.NewLine), Details);

            // A single selected cell is not a whole row, so the details are cleared.
            Grid.ClearSelection();
            Grid.Rows[1].Cells[2].Selected = true;
            Assert.Equal("", Details);
        }

        [Fact]
        public void Load_OfAMissingFileOrAnEmptyPath_SaysFileNotFound()
        {
            Load(Journal);

            foreach (string missing in new[] { path + ".missing", "" })
            {
                form.Controls["txtJournalPath"].Text = missing;
                Assert.Equal(("Error", "File not found."), Click("btnLoad"));
            }
            // Failed loads keep the rows of the earlier journal.
            Assert.Equal(2, Grid.Rows.Count);
        }

        [Fact]
        public void Load_OfAFileThatFailsToParse_ReportsIt_AndKeepsThePreviousJournal()
        {
            Load(Journal);

            // A number where a string is expected makes parsing fail.
            var seen = Load(Journal.Replace("\"Threshold\": \"20\"", "\"Threshold\": 20"));

            Assert.Equal("Error", seen.title);
            Assert.StartsWith("Error loading file: ", seen.message);
            Assert.Equal(2, Grid.Rows.Count);
            Grid.Rows[1].Selected = true;
            // This Threshold comes from the earlier journal, which was kept.
            Assert.Contains("Threshold: 20", Details);
        }

        [Fact]
        public void Load_OfAJournalWithNoRecords_SaysSo_AndClearsTheRows()
        {
            Load(Journal);

            Assert.Equal(("Info", "No records found in the journal."), Load("{ \"Records\": [] }"));
            Assert.Equal(0, Grid.Rows.Count);
        }

        [Fact]
        public void TheJournalsJsonNames_FillEveryColumnAndTheDetails()
        {
            Load(Journal);

            Assert.Equal(new[]
            {
                "1", "82655F0A", "insert", "entry-1", "3", "10", "1", "1700000000",
                "EventType: i, EventTime: 1700000001, ResourceId: order-42",
                "ReplicaSet: rs0, Snapshot: snap-a, Version: 7, Uuid: u-1, Log: applied; verified, IsDone: True",
                "Processed",
            }, Row(0));
            // Column 10 is the status; the second record is unprocessed.
            Assert.Equal("Not Yet", Row(1)[10]);

            Grid.Rows[0].Selected = true;
            Assert.Contains("Trigger Table: orders", Details);
            Assert.Contains("Timestamp: 1700000000", Details);
            Assert.Contains("\tEvent Type: i, Event Time: 1700000001, Resource ID: order-42", Details);
            Assert.Contains("\tReplica Set: rs0, Snapshot: snap-a, Version: 7, UUID: u-1, Is Done: True", Details);
            // Each log entry sits on its own indented line.
            Assert.Contains(" \t\tapplied" + Environment.NewLine + " \t\tverified", Details);
        }
    }
}
