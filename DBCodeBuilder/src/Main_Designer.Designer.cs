#region Using

using Dataweb.NShape;
using Dataweb.NShape.WinFormsUI;
using Dataweb.NShape.Advanced;
using Dataweb.NShape.Controllers;
using System.Windows.Forms;
using System;
using DBCodeBuilder.Core.Interfaces;
using System.Collections.Generic;
using DBCodeBuilder.CodeGeneration.Domain;
using System.Drawing;
using System.IO;
using FenraLin.Data;
using System.Collections;
using DBCodeBuilder.Core;
using DBCodeBuilder.Core.Enum;
using DBCodeBuilder.Core.Factories;
using DBCodeBuilder.Core.Models;
using DBCodeBuilder.Core.Classes;
using DBCodeBuilder.UI;

#endregion

namespace DBCodeBuilder
{
	/// <summary>
	/// Definisce l'oggetto Designer
	/// </summary>
	partial class Main_Designer
	{
		#region Component Designer generated code
		private System.ComponentModel.IContainer components = null;
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main_Designer));
			this.SplitSelector = new System.Windows.Forms.SplitContainer();
			this.objectSelector = new DBCodeBuilder.UI.ObjectSelector_Designer();
			this.pnlToolboxBorder = new System.Windows.Forms.Panel();
			this.splDesignerToolbox = new System.Windows.Forms.SplitContainer();
			this.pnlDesign = new System.Windows.Forms.Panel();
			this.dspTables = new Dataweb.NShape.WinFormsUI.Display();
			this.toolbox = new System.Windows.Forms.ListView();
			this.diagramSetController = new Dataweb.NShape.Controllers.DiagramSetController();
			this.project = new Dataweb.NShape.Project(this.components);
			this.cachedRepository = new Dataweb.NShape.Advanced.CachedRepository();
			this.label1 = new System.Windows.Forms.Label();
			this.pnlButtons = new System.Windows.Forms.Panel();
			this.btnRefresh = new System.Windows.Forms.Button();
			this.btnSplit = new System.Windows.Forms.CheckBox();
			this.lblOrm = new System.Windows.Forms.Label();
			this.tbcToolbox = new System.Windows.Forms.TabControl();
			this.tabCode = new System.Windows.Forms.TabPage();
			this.pnlTabs = new System.Windows.Forms.Panel();
			this.pnlSyntaxBox = new System.Windows.Forms.Panel();
			this.syntaxBoxControl1 = new Alsing.Windows.Forms.SyntaxBoxControl();
			this.syntaxDocument = new Alsing.SourceCode.SyntaxDocument(this.components);
			this.tabMapProp = new System.Windows.Forms.TabPage();
			this.map_Props1 = new DBCodeBuilder.UI.Map_Props();
			this.pnlSave = new System.Windows.Forms.Panel();
			this.pnlShowSave = new System.Windows.Forms.Panel();
			this.btnOpenSaveFolder = new System.Windows.Forms.Button();
			this.label5 = new System.Windows.Forms.Label();
			this.txtMappingNamespace = new System.Windows.Forms.TextBox();
			this.txtDomainNamespace = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.splBtnSalva = new DBCodeBuilder.UI.SplitButton();
			this.salvaMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.tuttoToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.domainToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.mAppingToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.sPToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.menuStrip = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.nuovoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.salvaConfigurazioneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.caricaConfigurazioneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.esciToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.strumentiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.configurazioneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.versioneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolSetController = new Dataweb.NShape.Controllers.ToolSetController();
			this.toolBoxAdapter = new Dataweb.NShape.WinFormsUI.ToolSetListViewPresenter(this.components);
			this.saveConfigFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.openConfigFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
			((System.ComponentModel.ISupportInitialize)(this.SplitSelector)).BeginInit();
			this.SplitSelector.Panel1.SuspendLayout();
			this.SplitSelector.Panel2.SuspendLayout();
			this.SplitSelector.SuspendLayout();
			this.pnlToolboxBorder.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splDesignerToolbox)).BeginInit();
			this.splDesignerToolbox.Panel1.SuspendLayout();
			this.splDesignerToolbox.Panel2.SuspendLayout();
			this.splDesignerToolbox.SuspendLayout();
			this.pnlDesign.SuspendLayout();
			this.dspTables.SuspendLayout();
			this.pnlButtons.SuspendLayout();
			this.tbcToolbox.SuspendLayout();
			this.tabCode.SuspendLayout();
			this.pnlTabs.SuspendLayout();
			this.pnlSyntaxBox.SuspendLayout();
			this.tabMapProp.SuspendLayout();
			this.pnlSave.SuspendLayout();
			this.pnlShowSave.SuspendLayout();
			this.salvaMenuStrip.SuspendLayout();
			this.menuStrip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
			this.SuspendLayout();
			// 
			// SplitSelector
			// 
			this.SplitSelector.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SplitSelector.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.SplitSelector.Location = new System.Drawing.Point(0, 24);
			this.SplitSelector.Name = "SplitSelector";
			// 
			// SplitSelector.Panel1
			// 
			this.SplitSelector.Panel1.Controls.Add(this.objectSelector);
			this.SplitSelector.Panel1.Padding = new System.Windows.Forms.Padding(5, 5, 0, 5);
			// 
			// SplitSelector.Panel2
			// 
			this.SplitSelector.Panel2.Controls.Add(this.pnlToolboxBorder);
			this.SplitSelector.Panel2.Controls.Add(this.pnlSave);
			this.SplitSelector.Panel2.Padding = new System.Windows.Forms.Padding(0, 5, 5, 5);
			this.SplitSelector.Size = new System.Drawing.Size(1137, 542);
			this.SplitSelector.SplitterDistance = 257;
			this.SplitSelector.TabIndex = 1;
			// 
			// objectSelector
			// 
			this.objectSelector.BackColor = System.Drawing.SystemColors.Control;
			this.objectSelector.Dock = System.Windows.Forms.DockStyle.Fill;
			this.objectSelector.Location = new System.Drawing.Point(5, 5);
			this.objectSelector.Name = "objectSelector";
			this.objectSelector.Padding = new System.Windows.Forms.Padding(2);
			this.objectSelector.Size = new System.Drawing.Size(252, 532);
			this.objectSelector.TabIndex = 0;
			this.objectSelector.tables = null;
			this.objectSelector.OnSchemaChanged += new System.EventHandler(this.objectSelector_OnSchemaChanged);
			// 
			// pnlToolboxBorder
			// 
			this.pnlToolboxBorder.Controls.Add(this.splDesignerToolbox);
			this.pnlToolboxBorder.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlToolboxBorder.Location = new System.Drawing.Point(0, 5);
			this.pnlToolboxBorder.Name = "pnlToolboxBorder";
			this.pnlToolboxBorder.Padding = new System.Windows.Forms.Padding(0, 0, 0, 5);
			this.pnlToolboxBorder.Size = new System.Drawing.Size(871, 467);
			this.pnlToolboxBorder.TabIndex = 2;
			// 
			// splDesignerToolbox
			// 
			this.splDesignerToolbox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splDesignerToolbox.Location = new System.Drawing.Point(0, 0);
			this.splDesignerToolbox.Name = "splDesignerToolbox";
			this.splDesignerToolbox.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splDesignerToolbox.Panel1
			// 
			this.splDesignerToolbox.Panel1.Controls.Add(this.pnlDesign);
			// 
			// splDesignerToolbox.Panel2
			// 
			this.splDesignerToolbox.Panel2.Controls.Add(this.tbcToolbox);
			this.splDesignerToolbox.Size = new System.Drawing.Size(871, 462);
			this.splDesignerToolbox.SplitterDistance = 292;
			this.splDesignerToolbox.TabIndex = 9;
			// 
			// pnlDesign
			// 
			this.pnlDesign.Controls.Add(this.dspTables);
			this.pnlDesign.Controls.Add(this.label1);
			this.pnlDesign.Controls.Add(this.pnlButtons);
			this.pnlDesign.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlDesign.Location = new System.Drawing.Point(0, 0);
			this.pnlDesign.Name = "pnlDesign";
			this.pnlDesign.Size = new System.Drawing.Size(871, 292);
			this.pnlDesign.TabIndex = 9;
			// 
			// dspTables
			// 
			this.dspTables.AllowDrop = true;
			this.dspTables.BackColor = System.Drawing.Color.White;
			this.dspTables.BackColorGradient = System.Drawing.Color.White;
			this.dspTables.Controls.Add(this.toolbox);
			this.dspTables.DiagramSetController = this.diagramSetController;
			this.dspTables.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dspTables.GridColor = System.Drawing.Color.Gainsboro;
			this.dspTables.GridSize = 15;
			this.dspTables.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.dspTables.Location = new System.Drawing.Point(0, 20);
			this.dspTables.Name = "dspTables";
			this.dspTables.PropertyController = null;
			this.dspTables.SelectionHilightColor = System.Drawing.Color.Firebrick;
			this.dspTables.SelectionInactiveColor = System.Drawing.Color.Gray;
			this.dspTables.SelectionInteriorColor = System.Drawing.Color.WhiteSmoke;
			this.dspTables.SelectionNormalColor = System.Drawing.Color.DarkGreen;
			this.dspTables.Size = new System.Drawing.Size(871, 237);
			this.dspTables.SnapToGrid = false;
			this.dspTables.TabIndex = 3;
			this.dspTables.ToolPreviewBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(119)))), ((int)(((byte)(136)))), ((int)(((byte)(153)))));
			this.dspTables.ToolPreviewColor = System.Drawing.Color.FromArgb(((int)(((byte)(96)))), ((int)(((byte)(70)))), ((int)(((byte)(130)))), ((int)(((byte)(180)))));
			this.dspTables.ZoomLevel = 50;
			this.dspTables.ShapesSelected += new System.EventHandler(this.dspTables_ShapesSelected);
			this.dspTables.ShapesRemoved += new System.EventHandler<Dataweb.NShape.Controllers.DiagramPresenterShapesEventArgs>(this.dspTables_ShapesRemoved);
			this.dspTables.DragDrop += new System.Windows.Forms.DragEventHandler(this.displayer_DragDrop);
			this.dspTables.DragEnter += new System.Windows.Forms.DragEventHandler(this.displayer_DragEnter);
			this.dspTables.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dspTables_KeyDown);
			// 
			// toolbox
			// 
			this.toolbox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.toolbox.FullRowSelect = true;
			this.toolbox.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.toolbox.HideSelection = false;
			this.toolbox.Location = new System.Drawing.Point(4, 90);
			this.toolbox.MultiSelect = false;
			this.toolbox.Name = "toolbox";
			this.toolbox.ShowItemToolTips = true;
			this.toolbox.Size = new System.Drawing.Size(121, 97);
			this.toolbox.TabIndex = 8;
			this.toolbox.UseCompatibleStateImageBehavior = false;
			this.toolbox.Visible = false;
			// 
			// diagramSetController
			// 
			this.diagramSetController.ActiveTool = null;
			this.diagramSetController.Project = this.project;
			// 
			// project
			// 
			this.project.AutoGenerateTemplates = false;
			this.project.Description = null;
			this.project.LibrarySearchPaths = ((System.Collections.Generic.IList<string>)(resources.GetObject("project.LibrarySearchPaths")));
			this.project.Name = null;
			this.project.Repository = this.cachedRepository;
			this.project.SecurityManager = new Dataweb.NShape.RoleBasedSecurityManager() {
				CurrentRole = Dataweb.NShape.StandardRole.Administrator,
				CurrentRoleName = "Administrator",
			};
			// 
			// cachedRepository
			// 
			this.cachedRepository.ProjectName = null;
			this.cachedRepository.Store = null;
			this.cachedRepository.Version = 0;
			this.cachedRepository.ShapesUpdated += new System.EventHandler<Dataweb.NShape.RepositoryShapesEventArgs>(this.cachedRepository_ShapesUpdated);
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.White;
			this.label1.Dock = System.Windows.Forms.DockStyle.Top;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.ForeColor = System.Drawing.Color.DimGray;
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(871, 20);
			this.label1.TabIndex = 6;
			this.label1.Text = "TABLES / VIEWS";
			this.label1.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// pnlButtons
			// 
			this.pnlButtons.BackColor = System.Drawing.SystemColors.Control;
			this.pnlButtons.Controls.Add(this.btnRefresh);
			this.pnlButtons.Controls.Add(this.btnSplit);
			this.pnlButtons.Controls.Add(this.lblOrm);
			this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlButtons.Location = new System.Drawing.Point(0, 257);
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Padding = new System.Windows.Forms.Padding(5);
			this.pnlButtons.Size = new System.Drawing.Size(871, 35);
			this.pnlButtons.TabIndex = 3;
			// 
			// btnRefresh
			// 
			this.btnRefresh.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnRefresh.Location = new System.Drawing.Point(93, 5);
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.Size = new System.Drawing.Size(75, 25);
			this.btnRefresh.TabIndex = 2;
			this.btnRefresh.Text = "Refresh";
			this.btnRefresh.UseVisualStyleBackColor = true;
			this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
			// 
			// btnSplit
			// 
			this.btnSplit.Appearance = System.Windows.Forms.Appearance.Button;
			this.btnSplit.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnSplit.Location = new System.Drawing.Point(5, 5);
			this.btnSplit.Name = "btnSplit";
			this.btnSplit.Size = new System.Drawing.Size(88, 25);
			this.btnSplit.TabIndex = 5;
			this.btnSplit.Text = "Show Toolbox";
			this.btnSplit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.btnSplit.UseVisualStyleBackColor = true;
			this.btnSplit.CheckedChanged += new System.EventHandler(this.btnSplit_CheckedChanged);
			// 
			// lblOrm
			// 
			this.lblOrm.BackColor = System.Drawing.SystemColors.Control;
			this.lblOrm.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblOrm.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblOrm.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.lblOrm.Location = new System.Drawing.Point(5, 5);
			this.lblOrm.Name = "lblOrm";
			this.lblOrm.Size = new System.Drawing.Size(861, 25);
			this.lblOrm.TabIndex = 3;
			this.lblOrm.Text = "[ORM]";
			this.lblOrm.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// tbcToolbox
			// 
			this.tbcToolbox.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
			this.tbcToolbox.Controls.Add(this.tabCode);
			this.tbcToolbox.Controls.Add(this.tabMapProp);
			this.tbcToolbox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tbcToolbox.Location = new System.Drawing.Point(0, 0);
			this.tbcToolbox.Name = "tbcToolbox";
			this.tbcToolbox.SelectedIndex = 0;
			this.tbcToolbox.Size = new System.Drawing.Size(871, 166);
			this.tbcToolbox.TabIndex = 10;
			// 
			// tabCode
			// 
			this.tabCode.Controls.Add(this.pnlTabs);
			this.tabCode.Location = new System.Drawing.Point(4, 25);
			this.tabCode.Name = "tabCode";
			this.tabCode.Padding = new System.Windows.Forms.Padding(3);
			this.tabCode.Size = new System.Drawing.Size(863, 137);
			this.tabCode.TabIndex = 0;
			this.tabCode.Text = "Code preview";
			this.tabCode.UseVisualStyleBackColor = true;
			// 
			// pnlTabs
			// 
			this.pnlTabs.Controls.Add(this.pnlSyntaxBox);
			this.pnlTabs.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlTabs.Location = new System.Drawing.Point(3, 3);
			this.pnlTabs.Name = "pnlTabs";
			this.pnlTabs.Size = new System.Drawing.Size(857, 131);
			this.pnlTabs.TabIndex = 0;
			// 
			// pnlSyntaxBox
			// 
			this.pnlSyntaxBox.Controls.Add(this.syntaxBoxControl1);
			this.pnlSyntaxBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlSyntaxBox.Location = new System.Drawing.Point(0, 0);
			this.pnlSyntaxBox.Name = "pnlSyntaxBox";
			this.pnlSyntaxBox.Size = new System.Drawing.Size(857, 131);
			this.pnlSyntaxBox.TabIndex = 7;
			// 
			// syntaxBoxControl1
			// 
			this.syntaxBoxControl1.ActiveView = Alsing.Windows.Forms.ActiveView.BottomRight;
			this.syntaxBoxControl1.AutoListPosition = null;
			this.syntaxBoxControl1.AutoListSelectedText = "a123";
			this.syntaxBoxControl1.AutoListVisible = false;
			this.syntaxBoxControl1.BackColor = System.Drawing.Color.White;
			this.syntaxBoxControl1.BorderStyle = Alsing.Windows.Forms.BorderStyle.None;
			this.syntaxBoxControl1.CopyAsRTF = false;
			this.syntaxBoxControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.syntaxBoxControl1.Document = this.syntaxDocument;
			this.syntaxBoxControl1.FontName = "Courier new";
			this.syntaxBoxControl1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.syntaxBoxControl1.InfoTipCount = 1;
			this.syntaxBoxControl1.InfoTipPosition = null;
			this.syntaxBoxControl1.InfoTipSelectedIndex = 1;
			this.syntaxBoxControl1.InfoTipVisible = false;
			this.syntaxBoxControl1.Location = new System.Drawing.Point(0, 0);
			this.syntaxBoxControl1.LockCursorUpdate = false;
			this.syntaxBoxControl1.Name = "syntaxBoxControl1";
			this.syntaxBoxControl1.ShowScopeIndicator = false;
			this.syntaxBoxControl1.Size = new System.Drawing.Size(857, 131);
			this.syntaxBoxControl1.SmoothScroll = false;
			this.syntaxBoxControl1.SplitviewH = -4;
			this.syntaxBoxControl1.SplitviewV = -4;
			this.syntaxBoxControl1.TabGuideColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(233)))), ((int)(((byte)(233)))));
			this.syntaxBoxControl1.TabIndex = 6;
			this.syntaxBoxControl1.WhitespaceColor = System.Drawing.SystemColors.ControlDark;
			// 
			// syntaxDocument
			// 
			this.syntaxDocument.Lines = new string[] {
        ""};
			this.syntaxDocument.MaxUndoBufferSize = 1000;
			this.syntaxDocument.Modified = false;
			this.syntaxDocument.UndoStep = 0;
			// 
			// tabMapProp
			// 
			this.tabMapProp.Controls.Add(this.map_Props1);
			this.tabMapProp.Location = new System.Drawing.Point(4, 25);
			this.tabMapProp.Name = "tabMapProp";
			this.tabMapProp.Padding = new System.Windows.Forms.Padding(3);
			this.tabMapProp.Size = new System.Drawing.Size(863, 137);
			this.tabMapProp.TabIndex = 1;
			this.tabMapProp.Text = "Mapping properties";
			this.tabMapProp.UseVisualStyleBackColor = true;
			// 
			// map_Props1
			// 
			this.map_Props1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.map_Props1.Location = new System.Drawing.Point(3, 3);
			this.map_Props1.Name = "map_Props1";
			this.map_Props1.Size = new System.Drawing.Size(857, 131);
			this.map_Props1.TabIndex = 0;
			this.map_Props1.Visible = false;
			this.map_Props1.OnSave += new System.EventHandler(this.map_Props1_OnSave);
			// 
			// pnlSave
			// 
			this.pnlSave.BackColor = System.Drawing.SystemColors.Control;
			this.pnlSave.Controls.Add(this.pnlShowSave);
			this.pnlSave.Controls.Add(this.txtMappingNamespace);
			this.pnlSave.Controls.Add(this.txtDomainNamespace);
			this.pnlSave.Controls.Add(this.label4);
			this.pnlSave.Controls.Add(this.label3);
			this.pnlSave.Controls.Add(this.splBtnSalva);
			this.pnlSave.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlSave.Location = new System.Drawing.Point(0, 472);
			this.pnlSave.Name = "pnlSave";
			this.pnlSave.Size = new System.Drawing.Size(871, 65);
			this.pnlSave.TabIndex = 7;
			// 
			// pnlShowSave
			// 
			this.pnlShowSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.pnlShowSave.Controls.Add(this.btnOpenSaveFolder);
			this.pnlShowSave.Controls.Add(this.label5);
			this.pnlShowSave.Location = new System.Drawing.Point(776, 7);
			this.pnlShowSave.Name = "pnlShowSave";
			this.pnlShowSave.Size = new System.Drawing.Size(86, 22);
			this.pnlShowSave.TabIndex = 9;
			this.pnlShowSave.Visible = false;
			// 
			// btnOpenSaveFolder
			// 
			this.btnOpenSaveFolder.Dock = System.Windows.Forms.DockStyle.Right;
			this.btnOpenSaveFolder.FlatAppearance.BorderSize = 0;
			this.btnOpenSaveFolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnOpenSaveFolder.Image = ((System.Drawing.Image)(resources.GetObject("btnOpenSaveFolder.Image")));
			this.btnOpenSaveFolder.Location = new System.Drawing.Point(64, 0);
			this.btnOpenSaveFolder.Name = "btnOpenSaveFolder";
			this.btnOpenSaveFolder.Size = new System.Drawing.Size(22, 22);
			this.btnOpenSaveFolder.TabIndex = 1;
			this.btnOpenSaveFolder.UseVisualStyleBackColor = true;
			this.btnOpenSaveFolder.Click += new System.EventHandler(this.btnOpenSaveFolder_Click);
			// 
			// label5
			// 
			this.label5.Dock = System.Windows.Forms.DockStyle.Left;
			this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label5.ForeColor = System.Drawing.Color.Green;
			this.label5.Location = new System.Drawing.Point(0, 0);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(47, 22);
			this.label5.TabIndex = 0;
			this.label5.Text = "Saved";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// txtMappingNamespace
			// 
			this.txtMappingNamespace.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtMappingNamespace.Location = new System.Drawing.Point(132, 30);
			this.txtMappingNamespace.Name = "txtMappingNamespace";
			this.txtMappingNamespace.Size = new System.Drawing.Size(628, 20);
			this.txtMappingNamespace.TabIndex = 8;
			// 
			// txtDomainNamespace
			// 
			this.txtDomainNamespace.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtDomainNamespace.Location = new System.Drawing.Point(132, 4);
			this.txtDomainNamespace.Name = "txtDomainNamespace";
			this.txtDomainNamespace.Size = new System.Drawing.Size(628, 20);
			this.txtDomainNamespace.TabIndex = 7;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(16, 33);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(109, 13);
			this.label4.TabIndex = 6;
			this.label4.Text = "Mapping namespace:";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(20, 7);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(104, 13);
			this.label3.TabIndex = 5;
			this.label3.Text = "Domain namespace:";
			// 
			// splBtnSalva
			// 
			this.splBtnSalva.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.splBtnSalva.ContextMenuStrip = this.salvaMenuStrip;
			this.splBtnSalva.Location = new System.Drawing.Point(766, 28);
			this.splBtnSalva.Name = "splBtnSalva";
			this.splBtnSalva.Size = new System.Drawing.Size(96, 25);
			this.splBtnSalva.SplitMenuStrip = this.salvaMenuStrip;
			this.splBtnSalva.TabIndex = 4;
			this.splBtnSalva.Text = "Save code";
			this.splBtnSalva.UseVisualStyleBackColor = true;
			this.splBtnSalva.Click += new System.EventHandler(this.splBtnSalva_Click);
			// 
			// salvaMenuStrip
			// 
			this.salvaMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.tuttoToolStripMenuItem1,
        this.domainToolStripMenuItem1,
        this.mAppingToolStripMenuItem1,
        this.sPToolStripMenuItem1});
			this.salvaMenuStrip.Name = "salvaMenuStrip";
			this.salvaMenuStrip.Size = new System.Drawing.Size(123, 92);
			// 
			// tuttoToolStripMenuItem1
			// 
			this.tuttoToolStripMenuItem1.Name = "tuttoToolStripMenuItem1";
			this.tuttoToolStripMenuItem1.Size = new System.Drawing.Size(122, 22);
			this.tuttoToolStripMenuItem1.Text = "Tutto";
			this.tuttoToolStripMenuItem1.Click += new System.EventHandler(this.tuttoToolStripMenuItem_Click);
			// 
			// domainToolStripMenuItem1
			// 
			this.domainToolStripMenuItem1.Name = "domainToolStripMenuItem1";
			this.domainToolStripMenuItem1.Size = new System.Drawing.Size(122, 22);
			this.domainToolStripMenuItem1.Text = "Domain";
			this.domainToolStripMenuItem1.Click += new System.EventHandler(this.domainToolStripMenuItem_Click);
			// 
			// mAppingToolStripMenuItem1
			// 
			this.mAppingToolStripMenuItem1.Name = "mAppingToolStripMenuItem1";
			this.mAppingToolStripMenuItem1.Size = new System.Drawing.Size(122, 22);
			this.mAppingToolStripMenuItem1.Text = "Mapping";
			this.mAppingToolStripMenuItem1.Click += new System.EventHandler(this.mappingToolStripMenuItem_Click);
			// 
			// sPToolStripMenuItem1
			// 
			this.sPToolStripMenuItem1.Name = "sPToolStripMenuItem1";
			this.sPToolStripMenuItem1.Size = new System.Drawing.Size(122, 22);
			this.sPToolStripMenuItem1.Text = "SP";
			this.sPToolStripMenuItem1.Click += new System.EventHandler(this.sPToolStripMenuItem_Click);
			// 
			// menuStrip
			// 
			this.menuStrip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(219)))), ((int)(((byte)(233)))));
			this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.fileToolStripMenuItem,
        this.strumentiToolStripMenuItem,
        this.toolStripMenuItem1});
			this.menuStrip.Location = new System.Drawing.Point(0, 0);
			this.menuStrip.Name = "menuStrip";
			this.menuStrip.Size = new System.Drawing.Size(1137, 24);
			this.menuStrip.TabIndex = 1;
			this.menuStrip.Text = "menuStrip1";
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.nuovoToolStripMenuItem,
        this.salvaConfigurazioneToolStripMenuItem,
        this.caricaConfigurazioneToolStripMenuItem,
        this.esciToolStripMenuItem1});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
			this.fileToolStripMenuItem.Text = "File";
			// 
			// nuovoToolStripMenuItem
			// 
			this.nuovoToolStripMenuItem.Name = "nuovoToolStripMenuItem";
			this.nuovoToolStripMenuItem.Size = new System.Drawing.Size(137, 22);
			this.nuovoToolStripMenuItem.Text = "New";
			this.nuovoToolStripMenuItem.Click += new System.EventHandler(this.nuovoToolStripMenuItem_Click);
			// 
			// salvaConfigurazioneToolStripMenuItem
			// 
			this.salvaConfigurazioneToolStripMenuItem.Name = "salvaConfigurazioneToolStripMenuItem";
			this.salvaConfigurazioneToolStripMenuItem.Size = new System.Drawing.Size(137, 22);
			this.salvaConfigurazioneToolStripMenuItem.Text = "Save config";
			this.salvaConfigurazioneToolStripMenuItem.Click += new System.EventHandler(this.salvaConfigurazioneToolStripMenuItem_Click);
			// 
			// caricaConfigurazioneToolStripMenuItem
			// 
			this.caricaConfigurazioneToolStripMenuItem.Name = "caricaConfigurazioneToolStripMenuItem";
			this.caricaConfigurazioneToolStripMenuItem.Size = new System.Drawing.Size(137, 22);
			this.caricaConfigurazioneToolStripMenuItem.Text = "Load config";
			this.caricaConfigurazioneToolStripMenuItem.Click += new System.EventHandler(this.caricaConfigurazioneToolStripMenuItem_Click);
			// 
			// esciToolStripMenuItem1
			// 
			this.esciToolStripMenuItem1.Name = "esciToolStripMenuItem1";
			this.esciToolStripMenuItem1.Size = new System.Drawing.Size(137, 22);
			this.esciToolStripMenuItem1.Text = "Exit";
			this.esciToolStripMenuItem1.Click += new System.EventHandler(this.esciToolStripMenuItem_Click);
			// 
			// strumentiToolStripMenuItem
			// 
			this.strumentiToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.configurazioneToolStripMenuItem});
			this.strumentiToolStripMenuItem.Name = "strumentiToolStripMenuItem";
			this.strumentiToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
			this.strumentiToolStripMenuItem.Text = "Tools";
			// 
			// configurazioneToolStripMenuItem
			// 
			this.configurazioneToolStripMenuItem.Name = "configurazioneToolStripMenuItem";
			this.configurazioneToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.configurazioneToolStripMenuItem.Text = "Options";
			this.configurazioneToolStripMenuItem.Click += new System.EventHandler(this.configurazioneToolStripMenuItem_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.versioneToolStripMenuItem});
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(24, 20);
			this.toolStripMenuItem1.Text = "?";
			// 
			// versioneToolStripMenuItem
			// 
			this.versioneToolStripMenuItem.Name = "versioneToolStripMenuItem";
			this.versioneToolStripMenuItem.Size = new System.Drawing.Size(113, 22);
			this.versioneToolStripMenuItem.Text = "Version";
			this.versioneToolStripMenuItem.Click += new System.EventHandler(this.versioneToolStripMenuItem_Click);
			// 
			// toolSetController
			// 
			this.toolSetController.DiagramSetController = this.diagramSetController;
			// 
			// toolBoxAdapter
			// 
			this.toolBoxAdapter.HideDeniedMenuItems = false;
			this.toolBoxAdapter.ListView = this.toolbox;
			this.toolBoxAdapter.ShowDefaultContextMenu = true;
			this.toolBoxAdapter.ToolSetController = this.toolSetController;
			// 
			// saveConfigFileDialog
			// 
			this.saveConfigFileDialog.DefaultExt = "config";
			this.saveConfigFileDialog.FileName = "Configurazione";
			this.saveConfigFileDialog.Filter = "Config files|*.config";
			this.saveConfigFileDialog.RestoreDirectory = true;
			// 
			// openConfigFileDialog
			// 
			this.openConfigFileDialog.DefaultExt = "config";
			this.openConfigFileDialog.FileName = "Configurazione";
			this.openConfigFileDialog.Filter = "Config files|*.config";
			this.openConfigFileDialog.RestoreDirectory = true;
			// 
			// Main_Designer
			// 
			this.AllowDrop = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(71)))), ((int)(((byte)(104)))));
			this.ClientSize = new System.Drawing.Size(1137, 566);
			this.Controls.Add(this.SplitSelector);
			this.Controls.Add(this.menuStrip);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Name = "Main_Designer";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Designer";
			this.Load += new System.EventHandler(this.Main_Designer_Load);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Main_Designer_KeyUp);
			this.SplitSelector.Panel1.ResumeLayout(false);
			this.SplitSelector.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.SplitSelector)).EndInit();
			this.SplitSelector.ResumeLayout(false);
			this.pnlToolboxBorder.ResumeLayout(false);
			this.splDesignerToolbox.Panel1.ResumeLayout(false);
			this.splDesignerToolbox.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splDesignerToolbox)).EndInit();
			this.splDesignerToolbox.ResumeLayout(false);
			this.pnlDesign.ResumeLayout(false);
			this.dspTables.ResumeLayout(false);
			this.pnlButtons.ResumeLayout(false);
			this.tbcToolbox.ResumeLayout(false);
			this.tabCode.ResumeLayout(false);
			this.pnlTabs.ResumeLayout(false);
			this.pnlSyntaxBox.ResumeLayout(false);
			this.tabMapProp.ResumeLayout(false);
			this.pnlSave.ResumeLayout(false);
			this.pnlSave.PerformLayout();
			this.pnlShowSave.ResumeLayout(false);
			this.salvaMenuStrip.ResumeLayout(false);
			this.menuStrip.ResumeLayout(false);
			this.menuStrip.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		private SplitContainer SplitSelector;
		private UI.ObjectSelector_Designer objectSelector;
		private Panel pnlButtons;
		private Button btnRefresh;
		private Alsing.Windows.Forms.SyntaxBoxControl syntaxBoxControl1;
		private Label label1;
		private Display dspTables;
		private MenuStrip menuStrip;
		private ToolStripMenuItem fileToolStripMenuItem;
		private ToolStripMenuItem strumentiToolStripMenuItem;
		private ToolStripMenuItem configurazioneToolStripMenuItem;
		private ToolStripMenuItem toolStripMenuItem1;
		private ToolStripMenuItem versioneToolStripMenuItem;
		private ToolStripMenuItem esciToolStripMenuItem1;
		private ToolStripMenuItem salvaConfigurazioneToolStripMenuItem;
		private ToolStripMenuItem caricaConfigurazioneToolStripMenuItem;
		private DiagramSetController diagramSetController;
		private Project project;
		private CachedRepository cachedRepository;
		private ToolSetController toolSetController;
		private ToolSetListViewPresenter toolBoxAdapter;
		private ListView toolbox;
		private Alsing.SourceCode.SyntaxDocument syntaxDocument;
		private Label lblOrm;
		private SplitButton splBtnSalva;
		private ContextMenuStrip salvaMenuStrip;
		private ToolStripMenuItem tuttoToolStripMenuItem1;
		private ToolStripMenuItem domainToolStripMenuItem1;
		private ToolStripMenuItem mAppingToolStripMenuItem1;
		private ToolStripMenuItem sPToolStripMenuItem1;
		private CheckBox btnSplit;
		private Panel pnlSave;
		private TextBox txtMappingNamespace;
		private TextBox txtDomainNamespace;
		private Label label4;
		private Label label3;
		private SaveFileDialog saveConfigFileDialog;
		private OpenFileDialog openConfigFileDialog;
		private ToolStripMenuItem nuovoToolStripMenuItem;
		private Panel pnlShowSave;
		private Button btnOpenSaveFolder;
		private Label label5;
        private BindingSource bindingSource1;
        private Panel pnlDesign;
        private TabControl tbcToolbox;
        private TabPage tabCode;
        private Panel pnlTabs;
        private Panel pnlSyntaxBox;
        private TabPage tabMapProp;
        private SplitContainer splDesignerToolbox;
        private Panel pnlToolboxBorder;
		private Map_Props map_Props1;
		#endregion
	}
}
