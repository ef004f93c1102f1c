namespace ValdaLor.Clients
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.treeMenu = new System.Windows.Forms.TreeView();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.statusBar = new System.Windows.Forms.StatusStrip();
            this.stripStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.stripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripRroBillState = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripRroBillStateText = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.posConnectionState = new System.Windows.Forms.ToolStripStatusLabel();
            this.menuMain = new System.Windows.Forms.MenuStrip();
            this.CollectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ReopenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.додатковоToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ChangePasswordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ProxyServerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.devPayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cashdeskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dublicateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.searchBox = new System.Windows.Forms.ToolStripTextBox();
            this.toolButtonRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.filterButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.bBasket = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tStatus = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tSearchTemplates = new System.Windows.Forms.ToolStripLabel();
            this.tPosTerminalStatus = new System.Windows.Forms.ToolStripLabel();
            this.printPreviewDialog = new System.Windows.Forms.PrintPreviewDialog();
            this.printDocument = new System.Drawing.Printing.PrintDocument();
            this.printDialog = new System.Windows.Forms.PrintDialog();
            this.timerSync = new System.Windows.Forms.Timer(this.components);
            this.toolStripRro = new System.Windows.Forms.ToolStrip();
            this.contextMenuTray = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripLabelEnterSum = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabelOperator = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel5 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabelCassa = new System.Windows.Forms.ToolStripLabel();
            this.toolStripCancel = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabelCancellation = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabelZReport = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabelXReport = new System.Windows.Forms.ToolStripLabel();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.xREPORTrroToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.xREPORTposToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButton2 = new System.Windows.Forms.ToolStripDropDownButton();
            this.zReportRroToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zReportPosToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tBalanceDetails = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel4 = new System.Windows.Forms.ToolStripLabel();
            this.timerRro = new System.Windows.Forms.Timer(this.components);
            this.serviceIdLbl = new System.Windows.Forms.Label();
            this.notifyIconTray = new System.Windows.Forms.NotifyIcon(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.statusBar.SuspendLayout();
            this.menuMain.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.toolStripRro.SuspendLayout();
            this.contextMenuTray.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            this.splitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer.IsSplitterFixed = true;
            this.splitContainer.Location = new System.Drawing.Point(0, 60);
            this.splitContainer.Margin = new System.Windows.Forms.Padding(2);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.treeMenu);
            this.splitContainer.Panel1Collapsed = true;
            this.splitContainer.Panel1MinSize = 0;
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.AutoScroll = true;
            this.splitContainer.Size = new System.Drawing.Size(952, 366);
            this.splitContainer.SplitterDistance = 215;
            this.splitContainer.SplitterWidth = 2;
            this.splitContainer.TabIndex = 3;
            // 
            // treeMenu
            // 
            this.treeMenu.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeMenu.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.treeMenu.Location = new System.Drawing.Point(0, 0);
            this.treeMenu.Margin = new System.Windows.Forms.Padding(2);
            this.treeMenu.Name = "treeMenu";
            this.treeMenu.Size = new System.Drawing.Size(215, 100);
            this.treeMenu.TabIndex = 1;
            this.treeMenu.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeMenu_AfterSelect);
            this.treeMenu.KeyUp += new System.Windows.Forms.KeyEventHandler(this.treeMenu_KeyUp);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "Circle_Blue.png");
            this.imageList.Images.SetKeyName(1, "Circle_Orange.png");
            // 
            // statusBar
            // 
            this.statusBar.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.stripStatus,
            this.stripStatusLabel,
            this.toolStripStatusLabel3,
            this.toolStripRroBillState,
            this.toolStripRroBillStateText,
            this.toolStripStatusLabel2,
            this.toolStripStatusLabel1,
            this.posConnectionState});
            this.statusBar.Location = new System.Drawing.Point(0, 419);
            this.statusBar.Name = "statusBar";
            this.statusBar.Padding = new System.Windows.Forms.Padding(1, 0, 8, 0);
            this.statusBar.Size = new System.Drawing.Size(952, 26);
            this.statusBar.TabIndex = 0;
            this.statusBar.Text = "statusStrip1";
            // 
            // stripStatus
            // 
            this.stripStatus.Image = ((System.Drawing.Image)(resources.GetObject("stripStatus.Image")));
            this.stripStatus.Margin = new System.Windows.Forms.Padding(0, 3, 5, 2);
            this.stripStatus.Name = "stripStatus";
            this.stripStatus.Size = new System.Drawing.Size(20, 21);
            // 
            // stripStatusLabel
            // 
            this.stripStatusLabel.Margin = new System.Windows.Forms.Padding(0, 3, 10, 2);
            this.stripStatusLabel.Name = "stripStatusLabel";
            this.stripStatusLabel.Size = new System.Drawing.Size(171, 21);
            this.stripStatusLabel.Text = "Оновлення статусу РРО";
            // 
            // toolStripStatusLabel3
            // 
            this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
            this.toolStripStatusLabel3.Size = new System.Drawing.Size(13, 20);
            this.toolStripStatusLabel3.Text = "|";
            // 
            // toolStripRroBillState
            // 
            this.toolStripRroBillState.Name = "toolStripRroBillState";
            this.toolStripRroBillState.Size = new System.Drawing.Size(109, 20);
            this.toolStripRroBillState.Text = "Стан чеку РРО:";
            this.toolStripRroBillState.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // toolStripRroBillStateText
            // 
            this.toolStripRroBillStateText.Name = "toolStripRroBillStateText";
            this.toolStripRroBillStateText.Size = new System.Drawing.Size(74, 20);
            this.toolStripRroBillStateText.Text = "Закритий";
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(13, 20);
            this.toolStripStatusLabel2.Text = "|";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(477, 20);
            this.toolStripStatusLabel1.Text = "Для перемiщення мiж полями вводу використовуйте клавiшу Enter";
            this.toolStripStatusLabel1.Visible = false;
            // 
            // posConnectionState
            // 
            this.posConnectionState.ForeColor = System.Drawing.Color.Black;
            this.posConnectionState.Name = "posConnectionState";
            this.posConnectionState.Size = new System.Drawing.Size(214, 20);
            this.posConnectionState.Text = "Оновлення статусу терміналу";
            // 
            // menuMain
            // 
            this.menuMain.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.menuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CollectToolStripMenuItem,
            this.settingsToolStripMenuItem,
            this.додатковоToolStripMenuItem,
            this.cashdeskToolStripMenuItem});
            this.menuMain.Location = new System.Drawing.Point(0, 0);
            this.menuMain.Name = "menuMain";
            this.menuMain.Padding = new System.Windows.Forms.Padding(3, 2, 0, 2);
            this.menuMain.Size = new System.Drawing.Size(952, 28);
            this.menuMain.TabIndex = 1;
            this.menuMain.Text = "menuStrip1";
            // 
            // CollectToolStripMenuItem
            // 
            this.CollectToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ReopenToolStripMenuItem,
            this.ReportToolStripMenuItem});
            this.CollectToolStripMenuItem.Name = "CollectToolStripMenuItem";
            this.CollectToolStripMenuItem.Size = new System.Drawing.Size(55, 24);
            this.CollectToolStripMenuItem.Text = "Сесії";
            // 
            // ReopenToolStripMenuItem
            // 
            this.ReopenToolStripMenuItem.Name = "ReopenToolStripMenuItem";
            this.ReopenToolStripMenuItem.Size = new System.Drawing.Size(236, 26);
            this.ReopenToolStripMenuItem.Text = "Створити нову сесію";
            this.ReopenToolStripMenuItem.Click += new System.EventHandler(this.ReopenToolStripMenuItem_Click);
            // 
            // ReportToolStripMenuItem
            // 
            this.ReportToolStripMenuItem.Name = "ReportToolStripMenuItem";
            this.ReportToolStripMenuItem.Size = new System.Drawing.Size(236, 26);
            this.ReportToolStripMenuItem.Text = "Звiт";
            this.ReportToolStripMenuItem.Click += new System.EventHandler(this.ReportToolStripMenuItem_Click);
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Size = new System.Drawing.Size(102, 24);
            this.settingsToolStripMenuItem.Text = "Параметри";
            this.settingsToolStripMenuItem.Click += new System.EventHandler(this.settingsToolStripMenuItem_Click);
            // 
            // додатковоToolStripMenuItem
            // 
            this.додатковоToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ChangePasswordToolStripMenuItem,
            this.AboutToolStripMenuItem,
            this.ProxyServerToolStripMenuItem,
            this.devPayToolStripMenuItem});
            this.додатковоToolStripMenuItem.Name = "додатковоToolStripMenuItem";
            this.додатковоToolStripMenuItem.Size = new System.Drawing.Size(97, 24);
            this.додатковоToolStripMenuItem.Text = "Додатково";
            // 
            // ChangePasswordToolStripMenuItem
            // 
            this.ChangePasswordToolStripMenuItem.Name = "ChangePasswordToolStripMenuItem";
            this.ChangePasswordToolStripMenuItem.Size = new System.Drawing.Size(265, 26);
            this.ChangePasswordToolStripMenuItem.Text = "Змінити пароль";
            this.ChangePasswordToolStripMenuItem.Click += new System.EventHandler(this.ChangePasswordToolStripMenuItem_Click);
            // 
            // AboutToolStripMenuItem
            // 
            this.AboutToolStripMenuItem.Name = "AboutToolStripMenuItem";
            this.AboutToolStripMenuItem.Size = new System.Drawing.Size(265, 26);
            this.AboutToolStripMenuItem.Text = "Про платіжний термінал";
            this.AboutToolStripMenuItem.Click += new System.EventHandler(this.AboutToolStripMenuItem_Click);
            // 
            // ProxyServerToolStripMenuItem
            // 
            this.ProxyServerToolStripMenuItem.Name = "ProxyServerToolStripMenuItem";
            this.ProxyServerToolStripMenuItem.Size = new System.Drawing.Size(265, 26);
            this.ProxyServerToolStripMenuItem.Text = "Проксі сервер";
            this.ProxyServerToolStripMenuItem.Click += new System.EventHandler(this.ProxyServerToolStripMenuItem_Click);
            // 
            // devPayToolStripMenuItem
            // 
            this.devPayToolStripMenuItem.Name = "devPayToolStripMenuItem";
            this.devPayToolStripMenuItem.Size = new System.Drawing.Size(265, 26);
            this.devPayToolStripMenuItem.Text = "DevPay";
            this.devPayToolStripMenuItem.Click += new System.EventHandler(this.devPayToolStripMenuItem_Click);
            // 
            // cashdeskToolStripMenuItem
            // 
            this.cashdeskToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dublicateToolStripMenuItem});
            this.cashdeskToolStripMenuItem.Name = "cashdeskToolStripMenuItem";
            this.cashdeskToolStripMenuItem.Size = new System.Drawing.Size(55, 24);
            this.cashdeskToolStripMenuItem.Text = "Каса";
            // 
            // dublicateToolStripMenuItem
            // 
            this.dublicateToolStripMenuItem.Name = "dublicateToolStripMenuItem";
            this.dublicateToolStripMenuItem.Size = new System.Drawing.Size(151, 26);
            this.dublicateToolStripMenuItem.Text = "Дублікат";
            this.dublicateToolStripMenuItem.Click += new System.EventHandler(this.dublicateToolStripMenuItem_Click);
            // 
            // toolStrip
            // 
            this.toolStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.searchBox,
            this.toolButtonRefresh,
            this.toolStripSeparator1,
            this.filterButton,
            this.toolStripSeparator3,
            this.bBasket,
            this.toolStripSeparator2,
            this.tStatus,
            this.toolStripSeparator4,
            this.toolStripLabel1,
            this.toolStripLabel2,
            this.toolStripSeparator5,
            this.tSearchTemplates,
            this.tPosTerminalStatus});
            this.toolStrip.Location = new System.Drawing.Point(0, 28);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(952, 27);
            this.toolStrip.TabIndex = 2;
            this.toolStrip.Text = "toolStrip1";
            // 
            // searchBox
            // 
            this.searchBox.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.searchBox.Name = "searchBox";
            this.searchBox.Size = new System.Drawing.Size(126, 27);
            this.searchBox.Visible = false;
            this.searchBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.searchBox_KeyUp);
            this.searchBox.Click += new System.EventHandler(this.searchBox_Click);
            this.searchBox.TextChanged += new System.EventHandler(this.searchBox_TextChanged);
            // 
            // toolButtonRefresh
            // 
            this.toolButtonRefresh.Image = ((System.Drawing.Image)(resources.GetObject("toolButtonRefresh.Image")));
            this.toolButtonRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolButtonRefresh.Name = "toolButtonRefresh";
            this.toolButtonRefresh.Size = new System.Drawing.Size(29, 24);
            this.toolButtonRefresh.ToolTipText = "Оновити налаштування";
            this.toolButtonRefresh.Visible = false;
            this.toolButtonRefresh.Click += new System.EventHandler(this.toolButtonRefresh_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Padding = new System.Windows.Forms.Padding(100, 0, 0, 0);
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 27);
            // 
            // filterButton
            // 
            this.filterButton.Checked = true;
            this.filterButton.CheckState = System.Windows.Forms.CheckState.Checked;
            this.filterButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.filterButton.Image = ((System.Drawing.Image)(resources.GetObject("filterButton.Image")));
            this.filterButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.filterButton.Name = "filterButton";
            this.filterButton.Size = new System.Drawing.Size(29, 24);
            this.filterButton.Text = "Фiльтр по регiону";
            this.filterButton.Visible = false;
            this.filterButton.Click += new System.EventHandler(this.filterButton_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 27);
            // 
            // bBasket
            // 
            this.bBasket.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.bBasket.IsLink = true;
            this.bBasket.Name = "bBasket";
            this.bBasket.Size = new System.Drawing.Size(87, 24);
            this.bBasket.Text = "Платежi (0)";
            this.bBasket.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bBasket.Click += new System.EventHandler(this.bBasket_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 27);
            // 
            // tStatus
            // 
            this.tStatus.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tStatus.ForeColor = System.Drawing.Color.Black;
            this.tStatus.Name = "tStatus";
            this.tStatus.Size = new System.Drawing.Size(229, 24);
            this.tStatus.Text = "Визначення статусу термiнала...";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 27);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.IsLink = true;
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(126, 24);
            this.toolStripLabel1.Text = "Платежі за сесію";
            this.toolStripLabel1.Click += new System.EventHandler(this.toolStripLabel1_Click);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.IsLink = true;
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(121, 24);
            this.toolStripLabel2.Text = "Пошук платежів";
            this.toolStripLabel2.Visible = false;
            this.toolStripLabel2.Click += new System.EventHandler(this.toolStripLabel2_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 27);
            // 
            // tSearchTemplates
            // 
            this.tSearchTemplates.IsLink = true;
            this.tSearchTemplates.Name = "tSearchTemplates";
            this.tSearchTemplates.Size = new System.Drawing.Size(126, 24);
            this.tSearchTemplates.Text = "Пошук шаблонів";
            this.tSearchTemplates.Visible = false;
            this.tSearchTemplates.Click += new System.EventHandler(this.tSearchTemplates_Click);
            // 
            // tPosTerminalStatus
            // 
            this.tPosTerminalStatus.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tPosTerminalStatus.ForeColor = System.Drawing.Color.Black;
            this.tPosTerminalStatus.Name = "tPosTerminalStatus";
            this.tPosTerminalStatus.Size = new System.Drawing.Size(229, 20);
            this.tPosTerminalStatus.Text = "Визначення статусу термiнала...";
            this.tPosTerminalStatus.Visible = false;
            // 
            // printPreviewDialog
            // 
            this.printPreviewDialog.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.printPreviewDialog.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.printPreviewDialog.ClientSize = new System.Drawing.Size(400, 300);
            this.printPreviewDialog.Document = this.printDocument;
            this.printPreviewDialog.Enabled = true;
            this.printPreviewDialog.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewDialog.Icon")));
            this.printPreviewDialog.Name = "printPreviewDialog";
            this.printPreviewDialog.Visible = false;
            // 
            // printDocument
            // 
            this.printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument_PrintPage);
            // 
            // printDialog
            // 
            this.printDialog.Document = this.printDocument;
            this.printDialog.UseEXDialog = true;
            // 
            // timerSync
            // 
            this.timerSync.Enabled = true;
            this.timerSync.Interval = 1000;
            this.timerSync.Tick += new System.EventHandler(this.timerSync_Tick);
            // 
            // toolStripRro
            // 
            this.toolStripRro.ContextMenuStrip = this.contextMenuTray;
            this.toolStripRro.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStripRro.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabelEnterSum,
            this.toolStripSeparator7,
            this.toolStripLabel3,
            this.toolStripLabelOperator,
            this.toolStripSeparator6,
            this.toolStripLabel5,
            this.toolStripLabelCassa,
            this.toolStripCancel,
            this.toolStripLabelCancellation,
            this.toolStripLabelZReport,
            this.toolStripLabelXReport,
            this.toolStripDropDownButton1,
            this.toolStripDropDownButton2,
            this.tBalanceDetails,
            this.toolStripButton1,
            this.toolStripLabel4});
            this.toolStripRro.Location = new System.Drawing.Point(0, 55);
            this.toolStripRro.Name = "toolStripRro";
            this.toolStripRro.Size = new System.Drawing.Size(952, 39);
            this.toolStripRro.TabIndex = 4;
            this.toolStripRro.Text = "toolStrip1";
            // 
            // contextMenuTray
            // 
            this.contextMenuTray.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuTray.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1});
            this.contextMenuTray.Name = "contextMenuTray";
            this.contextMenuTray.Size = new System.Drawing.Size(105, 28);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(104, 24);
            this.toolStripMenuItem1.Text = "Test";
            // 
            // toolStripLabelEnterSum
            // 
            this.toolStripLabelEnterSum.Font = new System.Drawing.Font("Segoe UI", 14F);
            this.toolStripLabelEnterSum.IsLink = true;
            this.toolStripLabelEnterSum.Name = "toolStripLabelEnterSum";
            this.toolStripLabelEnterSum.Size = new System.Drawing.Size(120, 36);
            this.toolStripLabelEnterSum.Text = "Внесення";
            this.toolStripLabelEnterSum.Click += new System.EventHandler(this.toolStripLabelEnterSum_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(81, 36);
            this.toolStripLabel3.Text = "Оператор:";
            // 
            // toolStripLabelOperator
            // 
            this.toolStripLabelOperator.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.toolStripLabelOperator.Name = "toolStripLabelOperator";
            this.toolStripLabelOperator.Size = new System.Drawing.Size(80, 36);
            this.toolStripLabelOperator.Text = "Невідомо";
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripLabel5
            // 
            this.toolStripLabel5.Name = "toolStripLabel5";
            this.toolStripLabel5.Size = new System.Drawing.Size(44, 36);
            this.toolStripLabel5.Text = "Каса:";
            // 
            // toolStripLabelCassa
            // 
            this.toolStripLabelCassa.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.toolStripLabelCassa.Name = "toolStripLabelCassa";
            this.toolStripLabelCassa.Size = new System.Drawing.Size(18, 36);
            this.toolStripLabelCassa.Text = "0";
            // 
            // toolStripCancel
            // 
            this.toolStripCancel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripCancel.Font = new System.Drawing.Font("Segoe UI", 14F);
            this.toolStripCancel.IsLink = true;
            this.toolStripCancel.Name = "toolStripCancel";
            this.toolStripCancel.Size = new System.Drawing.Size(142, 36);
            this.toolStripCancel.Text = "Скасування";
            this.toolStripCancel.Click += new System.EventHandler(this.toolStripCancel_Click);
            // 
            // toolStripLabelCancellation
            // 
            this.toolStripLabelCancellation.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripLabelCancellation.Font = new System.Drawing.Font("Segoe UI", 14F);
            this.toolStripLabelCancellation.IsLink = true;
            this.toolStripLabelCancellation.Name = "toolStripLabelCancellation";
            this.toolStripLabelCancellation.Size = new System.Drawing.Size(154, 36);
            this.toolStripLabelCancellation.Text = "Анулювання";
            this.toolStripLabelCancellation.Click += new System.EventHandler(this.toolStripLabelCancellation_Click);
            // 
            // toolStripLabelZReport
            // 
            this.toolStripLabelZReport.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripLabelZReport.Font = new System.Drawing.Font("Segoe UI", 14F);
            this.toolStripLabelZReport.IsLink = true;
            this.toolStripLabelZReport.Name = "toolStripLabelZReport";
            this.toolStripLabelZReport.Size = new System.Drawing.Size(79, 36);
            this.toolStripLabelZReport.Text = "Z-звіт";
            this.toolStripLabelZReport.Visible = false;
            this.toolStripLabelZReport.Click += new System.EventHandler(this.toolStripLabelZReport_Click);
            // 
            // toolStripLabelXReport
            // 
            this.toolStripLabelXReport.Font = new System.Drawing.Font("Segoe UI", 14F);
            this.toolStripLabelXReport.IsLink = true;
            this.toolStripLabelXReport.Name = "toolStripLabelXReport";
            this.toolStripLabelXReport.Size = new System.Drawing.Size(79, 36);
            this.toolStripLabelXReport.Text = "X-звіт";
            this.toolStripLabelXReport.Visible = false;
            this.toolStripLabelXReport.Click += new System.EventHandler(this.toolStripLabelXReport_Click);
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.xREPORTrroToolStripMenuItem,
            this.xREPORTposToolStripMenuItem1});
            this.toolStripDropDownButton1.Font = new System.Drawing.Font("Segoe UI Semibold", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.toolStripDropDownButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton1.Image")));
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(102, 36);
            this.toolStripDropDownButton1.Text = "X-ЗВІТ";
            // 
            // xREPORTrroToolStripMenuItem
            // 
            this.xREPORTrroToolStripMenuItem.Name = "xREPORTrroToolStripMenuItem";
            this.xREPORTrroToolStripMenuItem.Size = new System.Drawing.Size(230, 36);
            this.xREPORTrroToolStripMenuItem.Text = "X-ЗВІТ РРО";
            this.xREPORTrroToolStripMenuItem.Click += new System.EventHandler(this.xREPORTrroToolStripMenuItem1_Click);
            // 
            // xREPORTposToolStripMenuItem1
            // 
            this.xREPORTposToolStripMenuItem1.Name = "xREPORTposToolStripMenuItem1";
            this.xREPORTposToolStripMenuItem1.Size = new System.Drawing.Size(230, 36);
            this.xREPORTposToolStripMenuItem1.Text = "X-ЗВІТ POS";
            this.xREPORTposToolStripMenuItem1.Click += new System.EventHandler(this.xREPORTposToolStripMenuItem1_Click);
            // 
            // toolStripDropDownButton2
            // 
            this.toolStripDropDownButton2.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripDropDownButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.zReportRroToolStripMenuItem,
            this.zReportPosToolStripMenuItem});
            this.toolStripDropDownButton2.Font = new System.Drawing.Font("Segoe UI Semibold", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.toolStripDropDownButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton2.Image")));
            this.toolStripDropDownButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton2.Name = "toolStripDropDownButton2";
            this.toolStripDropDownButton2.Size = new System.Drawing.Size(101, 36);
            this.toolStripDropDownButton2.Text = "Z-ЗВІТ";
            // 
            // zReportRroToolStripMenuItem
            // 
            this.zReportRroToolStripMenuItem.Name = "zReportRroToolStripMenuItem";
            this.zReportRroToolStripMenuItem.Size = new System.Drawing.Size(229, 36);
            this.zReportRroToolStripMenuItem.Text = "Z-ЗВІТ РРО";
            this.zReportRroToolStripMenuItem.Click += new System.EventHandler(this.zReportRroToolStripMenuItem_Click);
            // 
            // zReportPosToolStripMenuItem
            // 
            this.zReportPosToolStripMenuItem.Name = "zReportPosToolStripMenuItem";
            this.zReportPosToolStripMenuItem.Size = new System.Drawing.Size(229, 36);
            this.zReportPosToolStripMenuItem.Text = "Z-ЗВІТ POS";
            this.zReportPosToolStripMenuItem.Click += new System.EventHandler(this.zReportPosToolStripMenuItem_Click_1);
            // 
            // tBalanceDetails
            // 
            this.tBalanceDetails.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tBalanceDetails.Image = ((System.Drawing.Image)(resources.GetObject("tBalanceDetails.Image")));
            this.tBalanceDetails.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tBalanceDetails.Name = "tBalanceDetails";
            this.tBalanceDetails.Size = new System.Drawing.Size(57, 36);
            this.tBalanceDetails.Text = "Деталі";
            this.tBalanceDetails.Click += new System.EventHandler(this.tBalanceDetails_Click);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(65, 24);
            this.toolStripButton1.Text = "Dev Pay";
            this.toolStripButton1.Visible = false;
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripLabel4
            // 
            this.toolStripLabel4.Name = "toolStripLabel4";
            this.toolStripLabel4.Size = new System.Drawing.Size(48, 20);
            this.toolStripLabel4.Text = "В касі";
            // 
            // timerRro
            // 
            this.timerRro.Enabled = true;
            this.timerRro.Interval = 2000;
            this.timerRro.Tick += new System.EventHandler(this.timerRro_Tick);
            // 
            // serviceIdLbl
            // 
            this.serviceIdLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.serviceIdLbl.AutoSize = true;
            this.serviceIdLbl.Location = new System.Drawing.Point(912, 434);
            this.serviceIdLbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.serviceIdLbl.Name = "serviceIdLbl";
            this.serviceIdLbl.Size = new System.Drawing.Size(0, 17);
            this.serviceIdLbl.TabIndex = 5;
            // 
            // notifyIconTray
            // 
            this.notifyIconTray.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIconTray.Icon")));
            this.notifyIconTray.Text = "WinTerminal";
            this.notifyIconTray.Click += new System.EventHandler(this.notifyIconTray_Click);
            this.notifyIconTray.MouseClick += new System.Windows.Forms.MouseEventHandler(this.notifyIconTray_MouseClick);
            this.notifyIconTray.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIconTray_MouseDoubleClick);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(952, 445);
            this.Controls.Add(this.serviceIdLbl);
            this.Controls.Add(this.toolStripRro);
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.menuMain);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuMain;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Платіжний термінал";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.splitContainer.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.statusBar.ResumeLayout(false);
            this.statusBar.PerformLayout();
            this.menuMain.ResumeLayout(false);
            this.menuMain.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.toolStripRro.ResumeLayout(false);
            this.toolStripRro.PerformLayout();
            this.contextMenuTray.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.StatusStrip statusBar;
        private System.Windows.Forms.MenuStrip menuMain;
        private System.Windows.Forms.ToolStrip toolStrip;
        public System.Windows.Forms.SplitContainer splitContainer;
        private System.Windows.Forms.ToolStripButton toolButtonRefresh;
        private System.Windows.Forms.TreeView treeMenu;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.PrintDialog printDialog;
        private System.Windows.Forms.ToolStripMenuItem CollectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ReopenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ReportToolStripMenuItem;
        public System.Windows.Forms.ToolStripTextBox searchBox;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        public System.Windows.Forms.ToolStripButton filterButton;
        private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripLabel bBasket;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripLabel tStatus;
        private System.Windows.Forms.Timer timerSync;
        private System.Windows.Forms.ToolStripMenuItem додатковоToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ChangePasswordToolStripMenuItem;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem AboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ProxyServerToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripLabel tSearchTemplates;
        private System.Windows.Forms.ToolStrip toolStripRro;
        private System.Windows.Forms.ToolStripLabel toolStripLabel3;
        private System.Windows.Forms.ToolStripLabel toolStripLabelOperator;
        private System.Windows.Forms.ToolStripLabel toolStripLabel5;
        private System.Windows.Forms.ToolStripLabel toolStripLabelCassa;
        private System.Windows.Forms.ToolStripLabel toolStripLabelZReport;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripStatusLabel stripStatus;
        private System.Windows.Forms.Timer timerRro;
        private System.Windows.Forms.ToolStripStatusLabel stripStatusLabel;
        private System.Windows.Forms.ToolStripLabel toolStripLabelCancellation;
        private System.Windows.Forms.ToolStripLabel toolStripLabelXReport;
        private System.Windows.Forms.ToolStripLabel toolStripLabelEnterSum;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripLabel toolStripCancel;
        private System.Windows.Forms.Label serviceIdLbl;
        private System.Windows.Forms.ToolStripLabel tPosTerminalStatus;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem xREPORTrroToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem xREPORTposToolStripMenuItem1;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton2;
        private System.Windows.Forms.ToolStripMenuItem zReportRroToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zReportPosToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel posConnectionState;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.NotifyIcon notifyIconTray;
        private System.Windows.Forms.ContextMenuStrip contextMenuTray;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem cashdeskToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dublicateToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel toolStripRroBillState;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel3;
        private System.Windows.Forms.ToolStripStatusLabel toolStripRroBillStateText;
        private System.Windows.Forms.ToolStripLabel toolStripLabel4;
        private System.Windows.Forms.ToolStripMenuItem devPayToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton tBalanceDetails;
    }
}
