// Stand-in for SyntaxBox (Alsing.SourceCode, Alsing.Windows.Forms), which no registry reached here
// serves: a document that holds text and a read-only control that shows it, with no highlighting.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Alsing.SourceCode
{
    /// <summary>Text shown by the SyntaxBoxControls bound to it; Change is raised when it changes.</summary>
    public class SyntaxDocument : Component
    {
        private string text = "";

        public SyntaxDocument(IContainer container)
        {
            container.Add(this);
        }

        public event EventHandler Change;

        public string Text
        {
            get { return text; }
            set
            {
                text = value ?? "";
                Change?.Invoke(this, EventArgs.Empty);
            }
        }

        public string[] Lines
        {
            get { return text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None); }
            set { Text = string.Join(Environment.NewLine, value); }
        }

        /// <summary>The syntax definition file is only kept: the stand-in does not highlight.</summary>
        public string SyntaxFile { get; set; }

        public int MaxUndoBufferSize { get; set; }

        public bool Modified { get; set; }

        public int UndoStep { get; set; }
    }
}

namespace Alsing.Windows.Forms
{
    using Alsing.SourceCode;

    public enum ActiveView
    {
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }

    public enum BorderStyle
    {
        None,
        FixedSingle
    }

    /// <summary>Shows its Document's text, read-only, and follows its changes.</summary>
    public class SyntaxBoxControl : Control
    {
        /// <summary>
        /// The text is shown in a read-only TextBox, so nothing typed reaches the document, unlike
        /// SyntaxBox, whose control edits it.
        /// </summary>
        private readonly TextBox view = new TextBox { Multiline = true, ReadOnly = true, WordWrap = false, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, BorderStyle = System.Windows.Forms.BorderStyle.None };
        private SyntaxDocument document;

        public SyntaxBoxControl()
        {
            Controls.Add(view);
        }

        public SyntaxDocument Document
        {
            get { return document; }
            set
            {
                if (document != null)
                    document.Change -= DocumentChanged;
                document = value;
                if (document != null)
                    document.Change += DocumentChanged;
                DocumentChanged(this, EventArgs.Empty);
            }
        }

        public string FontName
        {
            get { return view.Font.Name; }
            set { view.Font = new Font(value, 9F); }
        }

        public override Color BackColor
        {
            get { return view.BackColor; }
            set { view.BackColor = value; }
        }

        public ActiveView ActiveView { get; set; }

        /// <summary>
        /// This and the following properties are only kept; the stub shows no auto-list, info tip
        /// or split view as SyntaxBox does.
        /// </summary>
        public object AutoListPosition { get; set; }

        public string AutoListSelectedText { get; set; }

        public bool AutoListVisible { get; set; }

        public BorderStyle BorderStyle { get; set; }

        public bool CopyAsRTF { get; set; }

        public int InfoTipCount { get; set; }

        public object InfoTipPosition { get; set; }

        public int InfoTipSelectedIndex { get; set; }

        public bool InfoTipVisible { get; set; }

        public bool LockCursorUpdate { get; set; }

        public bool ShowScopeIndicator { get; set; }

        public bool SmoothScroll { get; set; }

        public int SplitviewH { get; set; }

        public int SplitviewV { get; set; }

        public Color TabGuideColor { get; set; }

        public Color WhitespaceColor { get; set; }

        private void DocumentChanged(object sender, EventArgs e)
        {
            view.Text = document == null ? "" : document.Text.Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
        }
    }
}
