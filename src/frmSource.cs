/*
 * Shows a page's HTML text in a fixed-width rich text box and, from a menu item, colors chosen
 * cell contents red. The caller must set pageSource before the form loads, because the Load
 * handler copies it into the box only once. The highlight handler walks forward through the box
 * text with a single shared cursor. Each start marker is paired with an end marker, and a match
 * colors only the text between them and moves the cursor past the end marker.
 */
using System; 
using System.Drawing; 
using System.ComponentModel; 
using System.Windows.Forms; 

namespace ASXDownloader
{
    public class frmSource : System.Windows.Forms.Form
    {

        /// <summary>
        /// Backing value for pageSource; it is read only by frmSource_Load, so a later change is
        /// not shown.
        /// </summary>
        private string pageSourceText;
        private System.Windows.Forms.RichTextBox rtSource;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem sourceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem highlightPriceFieldsToolStripMenuItem;
        private System.ComponentModel.Container components;

        public frmSource()
        {
            InitializeComponent();
        }

        public string pageSource
        {
            get { return pageSourceText;}
            set { pageSourceText = value;}
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        private void DisposeComponents()
        {
            if( components != null ) 
                components.Dispose();
        }

        /// <summary>
        /// When disposing, base.Dispose(true) still runs in the finally block even if disposing the
        /// components throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DisposeComponents();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSource));
            this.rtSource = new System.Windows.Forms.RichTextBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.sourceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.highlightPriceFieldsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // rtSource
            // 
            this.rtSource.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtSource.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.rtSource.Location = new System.Drawing.Point(0, 24);
            this.rtSource.Name = "rtSource";
            this.rtSource.Size = new System.Drawing.Size(1042, 570);
            this.rtSource.TabIndex = 0;
            this.rtSource.Text = "";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sourceToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1042, 24);
            this.menuStrip1.TabIndex = 1;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // sourceToolStripMenuItem
            // 
            this.sourceToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.highlightPriceFieldsToolStripMenuItem});
            this.sourceToolStripMenuItem.Name = "sourceToolStripMenuItem";
            this.sourceToolStripMenuItem.Size = new System.Drawing.Size(64, 20);
            this.sourceToolStripMenuItem.Text = "Source...";
            // 
            // highlightPriceFieldsToolStripMenuItem
            // 
            this.highlightPriceFieldsToolStripMenuItem.Name = "highlightPriceFieldsToolStripMenuItem";
            this.highlightPriceFieldsToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.highlightPriceFieldsToolStripMenuItem.Text = "Highlight price fields";
            this.highlightPriceFieldsToolStripMenuItem.Click += new System.EventHandler(this.highlightPriceFieldsToolStripMenuItem_Click);
            // 
            // frmSource
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1042, 594);
            this.Controls.Add(this.rtSource);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "frmSource";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Page Source";
            this.Load += new System.EventHandler(this.frmSource_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        private void frmSource_Load(object sender, System.EventArgs e)
        {
            // Copied as plain text, so any earlier coloring is replaced.
            rtSource.Text = pageSource;
        }

        private void highlightPriceFieldsToolStripMenuItem_Click(object sender, System.EventArgs e)
        {

            // The two arrays are parallel: lookFor[i] is a start marker and upTo[i] is the end
            // marker for the same field.
            string[] lookFor = null;
            string[] upTo = null;

            int subStrBeginScan;

            lookFor = new string[9];
            upTo = new string[9];

            lookFor[0] = "<th scope=\"row\" class=\"row\">";
            upTo[0] = "<";

            lookFor[1] = "<td class=\"last\">";
            upTo[1] = "&nbsp";

            lookFor[2] = "<td class=\"change indicator\" nowrap>";
            upTo[2] = "</td>";

            lookFor[3] = "<td>";
            upTo[3] = "</td>";

            lookFor[4] = "<td>";
            upTo[4] = "</td>";

            lookFor[5] = "<td>";
            upTo[5] = "</td>";

            lookFor[6] = "<td>";
            upTo[6] = "</td>";

            lookFor[7] = "<td>";
            upTo[7] = "</td>";

            lookFor[8] = "<td>";
            upTo[8] = "</td>";

            int i;
            int p;
            int lookFrom;
            int thePos;
            int whereTo;

            bool keepLooping;


            // One cursor is shared by both phases, so the repeating phase resumes where the first
            // pass stopped.
            subStrBeginScan = 0;

            for (i=0;i < lookFor.Length; i++)
            {
                // If a marker is missing, the cursor stays put and the next pair searches from the
                // same position.
                lookFrom = rtSource.Find(lookFor[i], subStrBeginScan, RichTextBoxFinds.NoHighlight);
                if (lookFrom != -1)
                {
                    whereTo = rtSource.Find(upTo[i], lookFrom+lookFor[i].Length,RichTextBoxFinds.NoHighlight);
                    if (whereTo != -1)
                    {
                        // The selection starts just after the start marker and stops before the
                        // end marker. For example, "<td>" found at 100 and "</td>" at 110 selects
                        // 6 characters starting at 104.
                        rtSource.Select(lookFrom+lookFor[i].Length, whereTo - lookFrom - lookFor[i].Length);
                        rtSource.SelectionColor = Color.Red;
                        // Moving past the end marker makes the next "<td>" match the following
                        // cell rather than the same one again.
                        subStrBeginScan = whereTo + upTo[i].Length;
                    }
                }
            }

            // Only entries 0 to 2 are replaced, and entries 3 to 8 still hold "<td>" and "</td>".
            // Each pass therefore looks for "optionCode=" and then eight cells.
            lookFor[0] = "optionCode=";
            upTo[0] = "',";
            lookFor[1] = "<td>";
            upTo[1] = "</td>";
            lookFor[2] = "<td>";
            upTo[2] = "</td>";

            keepLooping = true;

            // Stops only after a pass where some start pattern or its end marker is not found; the
            // rest of that pass still runs first.
            while (keepLooping)
            {
                for(p=0; p < lookFor.Length; p++)
                {
                    thePos = rtSource.Find(lookFor[p], subStrBeginScan, RichTextBoxFinds.NoHighlight);
                    if (thePos != -1)
                    {
                        whereTo = rtSource.Find(upTo[p], thePos+lookFor[p].Length,RichTextBoxFinds.NoHighlight);
                        if (whereTo != -1)
                        {
                            rtSource.Select(thePos+lookFor[p].Length, whereTo - thePos - lookFor[p].Length);
                            rtSource.SelectionColor = Color.Red;
                            // The cursor moves forward by at least the end marker's length on each
                            // match, so the search keeps advancing through the text.
                            subStrBeginScan = whereTo + upTo[p].Length;
                        }
                        else
                        {
                            keepLooping = false;
                        }
                    }
                    else
                    {
                        keepLooping = false;
                    }
                }
            }
        }
    }
}
