/*
 * A Windows Forms dialog that lists the stored versions of an open Office document and lets the
 * user pick one. The constructor that takes a DocumentLogic and an OfficeDocument looks up the
 * document's local path in the shared document cache. Only when the path is found does it refresh
 * the entry's metadata for edit-now documents and fill the grid, one row per version. Clicking a
 * row enables Compare and stores that row's version in selectedVersion, which the caller can read
 * after Compare closes the dialog with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Interop.Word;
using LDOfficeCore.config;
using LDOfficeCore.bean;
using NLog;
using LDOfficeCore.constants;
using LDOfficeCore.util;
using LDOfficeCore.Document;
using LDOfficeCore.logic;
using System.IO;
using System.Resources;
using System.Globalization;
namespace DorneVo
{
    public class VersionSelect : Form
    {
        /// <summary>
        /// The offset pattern "yyyy-MM-dd HH:mm:ss zz" is exactly 23 characters long when filled,
        /// for example "2020-01-31 14:05:09 +02". LoadVersionsDG relies on that length.
        /// </summary>
        static class DateFormats
        {
            public const string COLUMN_DATE_FORMAT = "yyyy-MM-dd HH:mm:ss";
            public const string COLUMN_DATE_FORMAT_WITH_TZONE = "yyyy-MM-dd HH:mm:ss zz";
            public const string COLUMN_DATE_FORMAT_SHORT = "yyyy-MM-dd";
        }

        private DocumentLogic dl;
        private OfficeDocument document;
        private IDocumentCache docCache;


        private LDDocument ldDocument;
        private static Logger log = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Stays null until a grid row is clicked; it is read by whoever shows the dialog.
        /// </summary>
        public LDVersion selectedVersion;

        private System.Windows.Forms.DataGridView dataGridViewVersion;
        private System.Windows.Forms.Button buttonCompare;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnFileVersion;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnVersion;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnFileName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnSize;

        private ResourceManager rm = null;

        private System.ComponentModel.IContainer components = null;

        // The form initialization
        public VersionSelect()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because it overwrites the designer's English texts
            // on controls created there.
            ApplyLocalization();
            // The parameterized constructor chains to this one, so docCache is set before it is
            // used for the lookup.
            docCache = DocumentMemCache.GetInstance();
        }

        private void ApplyLocalization()
        {
            rm = new ResourceManager(typeof(Resources.Messages));
            this.Text = rm.GetString("versionSelect");

            ColumnVersion.HeaderText = rm.GetString("version");
            ColumnFileName.HeaderText = rm.GetString("fileName");
            ColumnFileVersion.HeaderText = rm.GetString("fileVersion");
            ColumnDate.HeaderText = rm.GetString("date");
            ColumnSize.HeaderText = rm.GetString("size");

            buttonCompare.Text = rm.GetString("compare");
            buttonCancel.Text = rm.GetString("cancel");

        }

        public VersionSelect(DocumentLogic dl, OfficeDocument document)
            : this()
        {
            this.dl = dl;
            this.document = document;
            String path = document.GetPath();

            log.Debug("localFileName: " + path);

            // For an uncached path, ldDocument stays null, the grid stays empty and Compare can
            // never be enabled.
            if (docCache.ContainsLocalFilename(path))
            {
                ldDocument = docCache.GetByLocalFilename(path);
                RefreshEditNowDocument(ldDocument, dl);
                LoadVersionsDG(ldDocument);
            }


        }

        private void RefreshEditNowDocument(LDDocument ldDocument, DocumentLogic dl)
        {

            log.Debug("RefreshEditNowDocument");

            // Only edit-now documents are refreshed from the service. Type itself is overwritten
            // with the service's value, so the stored type may change here.
            if (ldDocument.Type == "EditNowDocument")
            {
                log.Debug("lDDocument.Type == LDDocument.DOCUMENT_TYPE_EDITNOW");


                WSDocument document = dl.GetWSDocument(ldDocument.ID);
                // Custom id, tags, template and extended attributes come from the converted copy;
                // type, version and revision are read straight from the WSDocument.
                LDDocument tmpLdDocument = Util.copy(document, null);

                ldDocument.CustomID = tmpLdDocument.CustomID;
                ldDocument.Tags = tmpLdDocument.Tags;
                ldDocument.TemplateID = tmpLdDocument.TemplateID;
                ldDocument.ExtendedAttributes = tmpLdDocument.ExtendedAttributes;
                ldDocument.Type = document.type;
                ldDocument.Version = document.version;
                ldDocument.Revision = document.revision;
            }
        }


        private void LoadVersionsDG(LDDocument ldDocument)
        {
            log.Debug("SetStandardProperties");

            LDVersion[] versions = GetDocumentVersions(ldDocument);

            foreach (LDVersion v in versions)
            {
	              // Cell indexes 0 to 4 follow the column order given to Columns.AddRange: file
	              // version, version, file name, date, size.
	              int rowIndex = dataGridViewVersion.Rows.Add();
                dataGridViewVersion.Rows[rowIndex].Cells[0].Value = v.FileVersion;
                dataGridViewVersion.Rows[rowIndex].Cells[1].Value = v.Version;
                dataGridViewVersion.Rows[rowIndex].Cells[2].Value = v.FileName;

                DateTime datev;

                // Strings of 23 or more characters are read as carrying an hour offset, and
                // anything past the 23rd character is dropped. ParseExact then converts the value
                // to local time. Shorter strings must match the plain format exactly, or
                // ParseExact throws FormatException.
                if (v.Date.Length >= 23)
                {
                    datev = DateTime.ParseExact(v.Date.Substring(0, 23), DateFormats.COLUMN_DATE_FORMAT_WITH_TZONE, System.Globalization.CultureInfo.InvariantCulture);
                    dataGridViewVersion.Rows[rowIndex].Cells[3].Value = datev;
                }
                else
                {
                    datev = DateTime.ParseExact(v.Date, DateFormats.COLUMN_DATE_FORMAT, System.Globalization.CultureInfo.InvariantCulture);
                    dataGridViewVersion.Rows[rowIndex].Cells[3].Value = datev;
                }
               
                // The 1024d divisor makes the division floating-point before rounding up. For
                // example, 1500 bytes gives 1.46, which is stored as 2 and shown as "2 KB". A zero
                // size gives 0, which "#,###" renders without digits.
                double fileSize = v.FileSize / 1024d;
                dataGridViewVersion.Rows[rowIndex].Cells[4].Value = Math.Ceiling(fileSize);  
                // The LDVersion is kept in the row's Tag so the click handlers can read it back.
                dataGridViewVersion.Rows[rowIndex].Tag = v;
            }


        }

        private LDVersion[] GetDocumentVersions(LDDocument ldDocument)
        {
            List<LDVersion> documentVersions = dl.GetDocumentVersions(ldDocument.ID);
            return documentVersions.ToArray();
        }


        private void dataGridViewVersion_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Row index -1 means the column header was clicked, which selects nothing.
            if (e.RowIndex == -1) return;
            buttonCompare.Enabled = true;
            selectedVersion = (LDVersion)dataGridViewVersion.Rows[e.RowIndex].Tag;

        }

        /// <summary>
        /// A double-click only selects, exactly like a single click; it does not close the dialog.
        /// </summary>
        private void dataGridViewVersion_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex == -1) return;
            buttonCompare.Enabled = true;
            selectedVersion = (LDVersion)dataGridViewVersion.Rows[e.RowIndex].Tag;

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Compare is the AcceptButton and Cancel the CancelButton, so Enter and Esc close the
        /// dialog with OK and Cancel respectively. The date column uses the "g" format, the current
        /// culture's short date and time.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dateCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle sizeCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGridViewVersion = new System.Windows.Forms.DataGridView();
            this.buttonCompare = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.ColumnFileVersion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnVersion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnFileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnSize = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewVersion)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewVersion
            // 
            this.dataGridViewVersion.AllowUserToAddRows = false;
            this.dataGridViewVersion.AllowUserToDeleteRows = false;
            this.dataGridViewVersion.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewVersion.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewVersion.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnFileVersion,
            this.ColumnVersion,
            this.ColumnFileName,
            this.ColumnDate,
            this.ColumnSize});
            this.dataGridViewVersion.Dock = System.Windows.Forms.DockStyle.Top;
            this.dataGridViewVersion.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewVersion.MultiSelect = false;
            this.dataGridViewVersion.Name = "dataGridViewVersion";
            this.dataGridViewVersion.ReadOnly = true;
            this.dataGridViewVersion.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.dataGridViewVersion.RowTemplate.Height = 24;
            this.dataGridViewVersion.Size = new System.Drawing.Size(570, 264);
            this.dataGridViewVersion.TabIndex = 0;
            this.dataGridViewVersion.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewVersion_CellMouseClick);
            this.dataGridViewVersion.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewVersion_CellMouseDoubleClick);
            // 
            // buttonCompare
            // 
            this.buttonCompare.AutoSize = true;
            this.buttonCompare.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonCompare.Enabled = false;
            this.buttonCompare.Location = new System.Drawing.Point(182, 283);
            this.buttonCompare.Name = "buttonCompare";
            this.buttonCompare.Size = new System.Drawing.Size(75, 27);
            this.buttonCompare.TabIndex = 1;
            this.buttonCompare.Text = "Compare";
            this.buttonCompare.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.AutoSize = true;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(288, 283);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 27);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // ColumnFileVersion
            // 
            this.ColumnFileVersion.HeaderText = "File Version";
            this.ColumnFileVersion.Name = "ColumnFileVersion";
            this.ColumnFileVersion.ReadOnly = true;
            // 
            // ColumnVersion
            // 
            this.ColumnVersion.HeaderText = "Version";
            this.ColumnVersion.Name = "ColumnVersion";
            this.ColumnVersion.ReadOnly = true;
            // 
            // ColumnFileName
            // 
            this.ColumnFileName.HeaderText = "File Name";
            this.ColumnFileName.Name = "ColumnFileName";
            this.ColumnFileName.ReadOnly = true;
            // 
            // ColumnDate
            // 
            dateCellStyle.Format = "g";
            this.ColumnDate.DefaultCellStyle = dateCellStyle;
            this.ColumnDate.HeaderText = "Date";
            this.ColumnDate.Name = "ColumnDate";
            this.ColumnDate.ReadOnly = true;
            // 
            // ColumnSize
            // 
            sizeCellStyle.Format = "#,### KB";
            this.ColumnSize.DefaultCellStyle = sizeCellStyle;
            this.ColumnSize.HeaderText = "Size";
            this.ColumnSize.Name = "ColumnSize";
            this.ColumnSize.ReadOnly = true;
            // 
            // VersionSelect
            // 
            this.AcceptButton = this.buttonCompare;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(570, 322);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonCompare);
            this.Controls.Add(this.dataGridViewVersion);
            this.Name = "VersionSelect";
            this.Text = "VersionSelect";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewVersion)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
