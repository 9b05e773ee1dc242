namespace JournalTrace
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnBrowse = new System.Windows.Forms.Button();
            this.txtJournalPath = new System.Windows.Forms.TextBox();
            this.btnLoad = new System.Windows.Forms.Button();
            this.RecordGridView = new System.Windows.Forms.DataGridView();
            this.Index = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Sequence = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TriggerOperation = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.EntryId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TriggerVersion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Threshold = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OpsCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Timestamp = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Operations = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ReplicaSets = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Status = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.txtDetails = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.RecordGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(12, 12);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.TabIndex = 0;
            this.btnBrowse.Text = "Browse";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // txtJournalPath
            // 
            this.txtJournalPath.Location = new System.Drawing.Point(93, 14);
            this.txtJournalPath.Name = "txtJournalPath";
            this.txtJournalPath.Size = new System.Drawing.Size(821, 20);
            this.txtJournalPath.TabIndex = 1;
            // 
            // btnLoad
            // 
            this.btnLoad.Location = new System.Drawing.Point(932, 12);
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Size = new System.Drawing.Size(75, 23);
            this.btnLoad.TabIndex = 2;
            this.btnLoad.Text = "Load";
            this.btnLoad.UseVisualStyleBackColor = true;
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // RecordGridView
            // 
            this.RecordGridView.AllowUserToAddRows = false;
            this.RecordGridView.AllowUserToDeleteRows = false;
            this.RecordGridView.AllowUserToResizeColumns = false;
            this.RecordGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.RecordGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Index,
            this.Sequence,
            this.TriggerOperation,
            this.EntryId,
            this.TriggerVersion,
            this.Threshold,
            this.OpsCount,
            this.Timestamp,
            this.Operations,
            this.ReplicaSets,
            this.Status});
            this.RecordGridView.Location = new System.Drawing.Point(12, 41);
            this.RecordGridView.Name = "RecordGridView";
            this.RecordGridView.ReadOnly = true;
            this.RecordGridView.Size = new System.Drawing.Size(995, 266);
            this.RecordGridView.TabIndex = 3;
            this.RecordGridView.SelectionChanged += new System.EventHandler(this.RecordGridView_SelectionChanged);
            // 
            // Index
            // 
            this.Index.HeaderText = "Index";
            this.Index.Name = "Index";
            this.Index.ReadOnly = true;
            // 
            // Sequence
            // 
            this.Sequence.HeaderText = "Sequence";
            this.Sequence.Name = "Sequence";
            this.Sequence.ReadOnly = true;
            // 
            // TriggerOperation
            // 
            this.TriggerOperation.HeaderText = "Trigger Operation";
            this.TriggerOperation.Name = "TriggerOperation";
            this.TriggerOperation.ReadOnly = true;
            // 
            // EntryId
            // 
            this.EntryId.HeaderText = "Entry ID";
            this.EntryId.Name = "EntryId";
            this.EntryId.ReadOnly = true;
            // 
            // TriggerVersion
            // 
            this.TriggerVersion.HeaderText = "Trigger Version";
            this.TriggerVersion.Name = "TriggerVersion";
            this.TriggerVersion.ReadOnly = true;
            // 
            // Threshold
            // 
            this.Threshold.HeaderText = "Threshold";
            this.Threshold.Name = "Threshold";
            this.Threshold.ReadOnly = true;
            // 
            // OpsCount
            // 
            this.OpsCount.HeaderText = "Ops Count";
            this.OpsCount.Name = "OpsCount";
            this.OpsCount.ReadOnly = true;
            // 
            // Timestamp
            // 
            this.Timestamp.HeaderText = "Timestamp";
            this.Timestamp.Name = "Timestamp";
            this.Timestamp.ReadOnly = true;
            // 
            // Operations
            // 
            this.Operations.HeaderText = "Operations";
            this.Operations.Name = "Operations";
            this.Operations.ReadOnly = true;
            // 
            // ReplicaSets
            // 
            this.ReplicaSets.HeaderText = "Replica Sets";
            this.ReplicaSets.Name = "ReplicaSets";
            this.ReplicaSets.ReadOnly = true;
            // 
            // Status
            // 
            this.Status.HeaderText = "Status";
            this.Status.Name = "Status";
            this.Status.ReadOnly = true;
            // 
            // txtDetails
            // 
            this.txtDetails.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDetails.Location = new System.Drawing.Point(12, 312);
            this.txtDetails.Multiline = true;
            this.txtDetails.Name = "txtDetails";
            this.txtDetails.ReadOnly = true;
            this.txtDetails.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtDetails.Size = new System.Drawing.Size(995, 126);
            this.txtDetails.TabIndex = 4;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1019, 450);
            this.Controls.Add(this.txtDetails);
            this.Controls.Add(this.RecordGridView);
            this.Controls.Add(this.btnLoad);
            this.Controls.Add(this.txtJournalPath);
            this.Controls.Add(this.btnBrowse);
            this.Name = "Form1";
            this.Text = "Journal Parser";
            ((System.ComponentModel.ISupportInitialize)(this.RecordGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.TextBox txtJournalPath;
        private System.Windows.Forms.Button btnLoad;
        private System.Windows.Forms.DataGridView RecordGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn Index;
        private System.Windows.Forms.DataGridViewTextBoxColumn Sequence;
        private System.Windows.Forms.DataGridViewTextBoxColumn TriggerOperation;
        private System.Windows.Forms.DataGridViewTextBoxColumn EntryId;
        private System.Windows.Forms.DataGridViewTextBoxColumn TriggerVersion;
        private System.Windows.Forms.DataGridViewTextBoxColumn Threshold;
        private System.Windows.Forms.DataGridViewTextBoxColumn OpsCount;
        private System.Windows.Forms.DataGridViewTextBoxColumn Timestamp;
        private System.Windows.Forms.DataGridViewTextBoxColumn Operations;
        private System.Windows.Forms.DataGridViewTextBoxColumn ReplicaSets;
        private System.Windows.Forms.DataGridViewTextBoxColumn Status;
        private System.Windows.Forms.TextBox txtDetails;
    }
}
