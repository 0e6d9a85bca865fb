namespace DorneVo
{
	using System;
	using AddinExpress.MSO;
	
	[System.Runtime.InteropServices.ProgId("DorneVo.AddinModule")]
	[System.Runtime.InteropServices.Guid("AC96ABE9-F540-42F0-A572-7FAF3D0F3D28")]
	public partial class AddinModule : AddinExpress.MSO.ADXAddinModule
	{
	    private System.Collections.Hashtable fileAlreadySaveIn = new System.Collections.Hashtable();
	    System.Resources.ResourceManager rm = null;
		// Required designer variable.
		private System.ComponentModel.IContainer components;
		
		public AddinModule()
		{
			System.Windows.Forms.Application.EnableVisualStyles();
			InitializeComponent();
		}

        #region Add-in Express automatic code

        // Required by Add-in Express - do not modify
        // the methods within this region

        public override System.ComponentModel.IContainer GetContainer()
        {
            if (components == null)
                components = new System.ComponentModel.Container();
            return components;
        }

        [System.Runtime.InteropServices.ComRegisterFunction]
        public static void AddinRegister(System.Type t)
        {
            AddinExpress.MSO.ADXAddinModule.ADXRegister(t);
        }

        [System.Runtime.InteropServices.ComUnregisterFunction]
        public static void AddinUnregister(System.Type t)
        {
            AddinExpress.MSO.ADXAddinModule.ADXUnregister(t);
        }

        public override void UninstallControls()
        {
            base.UninstallControls();
        }
        #endregion

	    private SolviVoAddIn solvivoAddIn;

        private AddinExpress.MSO.ADXRibbonTab ribbonTab;
        private AddinExpress.MSO.ADXRibbonGroup documentRibbonTabGroup;

        private bool _saving = false;
        private AddinExpress.MSO.ADXExcelAppEvents adxExcelEvents;
        private AddinExpress.MSO.ADXPowerPointAppEvents adxPowerPointEvents;
        private AddinExpress.MSO.ADXWordAppEvents adxWordEvents;
        private System.Windows.Forms.ImageList imageList32;
        private AddinExpress.MSO.ADXRibbonButton saveRibbonMenuButton;
        private AddinExpress.MSO.ADXRibbonButton saveAsRibbonMenuButton;
        private AddinExpress.MSO.ADXRibbonGroup otherRibbonTabGroup;
        private AddinExpress.MSO.ADXRibbonButton settingsRibbonMenuButton;
        private AddinExpress.MSO.ADXRibbonSplitButton helpRibbonSplitButton;
        private AddinExpress.MSO.ADXRibbonMenu helpRibbonMenu;
        private AddinExpress.MSO.ADXRibbonButton helpRibbonMenuButton;
        private AddinExpress.MSO.ADXRibbonButton aboutRibbonMenuButton;
        private AddinExpress.MSO.ADXRibbonButton openRibbonMenuButton;
        private System.Windows.Forms.ImageList imageList16;
        private System.Windows.Forms.Timer _timer;
        
        private LDOfficeCore.form.ConfigurationForm officeConfig;
        private AddinExpress.MSO.ADXRibbonButton editPropertiesRibbonButton;
        private AddinExpress.MSO.ADXRibbonSplitButton saveRibbonSplitButton;
        private AddinExpress.MSO.ADXRibbonMenu saveRibbonMenu;
        private AddinExpress.MSO.ADXRibbonButton saveMajorVersionRibbonButton;
        private AddinExpress.MSO.ADXRibbonButton addPictureRibbonButton;
        private AddinExpress.MSO.ADXRibbonButton compareRibbonButton;
        private AddinExpress.MSO.ADXVisioAppEvents adxVisioAppEvents;
        private AddinExpress.MSO.ADXProjectAppEvents adxProjectAppEvents;
        private System.Windows.Forms.ImageList imageList48;
        private System.Windows.Forms.ImageList imageList64;

		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddinModule));
            this.ribbonTab = new AddinExpress.MSO.ADXRibbonTab(this.components);
            this.documentRibbonTabGroup = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.openRibbonMenuButton = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.imageList48 = new System.Windows.Forms.ImageList(this.components);
            this.saveRibbonSplitButton = new AddinExpress.MSO.ADXRibbonSplitButton(this.components);
            this.saveRibbonMenu = new AddinExpress.MSO.ADXRibbonMenu(this.components);
            this.saveRibbonMenuButton = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.saveMajorVersionRibbonButton = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.saveAsRibbonMenuButton = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.editPropertiesRibbonButton = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.addPictureRibbonButton = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.compareRibbonButton = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.otherRibbonTabGroup = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.settingsRibbonMenuButton = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.helpRibbonSplitButton = new AddinExpress.MSO.ADXRibbonSplitButton(this.components);
            this.helpRibbonMenu = new AddinExpress.MSO.ADXRibbonMenu(this.components);
            this.helpRibbonMenuButton = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.imageList32 = new System.Windows.Forms.ImageList(this.components);
            this.aboutRibbonMenuButton = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.imageList64 = new System.Windows.Forms.ImageList(this.components);
            this.imageList16 = new System.Windows.Forms.ImageList(this.components);
            this.adxExcelEvents = new AddinExpress.MSO.ADXExcelAppEvents(this.components);
            this.adxPowerPointEvents = new AddinExpress.MSO.ADXPowerPointAppEvents(this.components);
            this.adxWordEvents = new AddinExpress.MSO.ADXWordAppEvents(this.components);
            this.adxVisioAppEvents = new AddinExpress.MSO.ADXVisioAppEvents(this.components);
            this.adxProjectAppEvents = new AddinExpress.MSO.ADXProjectAppEvents(this.components);
            // 
            // ribbonTab
            // 
            this.ribbonTab.Caption = "SolviVo";
            this.ribbonTab.Controls.Add(this.documentRibbonTabGroup);
            this.ribbonTab.Controls.Add(this.otherRibbonTabGroup);
            this.ribbonTab.Id = "adxRibbonTab_8b5acb2b28c24638a231c26762c42a94";
            this.ribbonTab.Ribbons = ((AddinExpress.MSO.ADXRibbons)(((((AddinExpress.MSO.ADXRibbons.msrExcelWorkbook | AddinExpress.MSO.ADXRibbons.msrWordDocument) 
            | AddinExpress.MSO.ADXRibbons.msrPowerPointPresentation) 
            | AddinExpress.MSO.ADXRibbons.msrVisioDrawing) 
            | AddinExpress.MSO.ADXRibbons.msrProjectProject)));
            // 
            // documentRibbonTabGroup
            // 
            this.documentRibbonTabGroup.Caption = "Document";
            this.documentRibbonTabGroup.Controls.Add(this.openRibbonMenuButton);
            this.documentRibbonTabGroup.Controls.Add(this.saveRibbonSplitButton);
            this.documentRibbonTabGroup.Controls.Add(this.saveAsRibbonMenuButton);
            this.documentRibbonTabGroup.Controls.Add(this.editPropertiesRibbonButton);
            this.documentRibbonTabGroup.Controls.Add(this.addPictureRibbonButton);
            this.documentRibbonTabGroup.Controls.Add(this.compareRibbonButton);
            this.documentRibbonTabGroup.Id = "adxRibbonGroup_70123ff58ef24083bdb4b3362450ebd6";
            this.documentRibbonTabGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.documentRibbonTabGroup.Ribbons = ((AddinExpress.MSO.ADXRibbons)(((((AddinExpress.MSO.ADXRibbons.msrExcelWorkbook | AddinExpress.MSO.ADXRibbons.msrWordDocument) 
            | AddinExpress.MSO.ADXRibbons.msrPowerPointPresentation) 
            | AddinExpress.MSO.ADXRibbons.msrVisioDrawing) 
            | AddinExpress.MSO.ADXRibbons.msrProjectProject)));
            // 
            // openRibbonMenuButton
            // 
            this.openRibbonMenuButton.Caption = "Open";
            this.openRibbonMenuButton.Id = "adxRibbonButton_902c7e858de640d58e34e6c790820f7c";
            this.openRibbonMenuButton.Image = 8;
            this.openRibbonMenuButton.ImageList = this.imageList48;
            this.openRibbonMenuButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.openRibbonMenuButton.Ribbons = ((AddinExpress.MSO.ADXRibbons)(((((AddinExpress.MSO.ADXRibbons.msrExcelWorkbook | AddinExpress.MSO.ADXRibbons.msrWordDocument) 
            | AddinExpress.MSO.ADXRibbons.msrPowerPointPresentation) 
            | AddinExpress.MSO.ADXRibbons.msrVisioDrawing) 
            | AddinExpress.MSO.ADXRibbons.msrProjectProject)));
            this.openRibbonMenuButton.ScreenTip = "Open and search for files";
            this.openRibbonMenuButton.Size = AddinExpress.MSO.ADXRibbonXControlSize.RibbonXControlLarge;
            this.openRibbonMenuButton.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.openButton_Click);
            // 
            // imageList48
            // 
            this.imageList48.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList48.ImageStream")));
            this.imageList48.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList48.Images.SetKeyName(0, "open_48x48.png");
            this.imageList48.Images.SetKeyName(1, "save_48x48_kim.png");
            this.imageList48.Images.SetKeyName(2, "save-as_48x48.png");
            this.imageList48.Images.SetKeyName(3, "settings_48x48.png");
            this.imageList48.Images.SetKeyName(4, "info_48x48.png");
            this.imageList48.Images.SetKeyName(5, "edit-properties_48x48.png");
            this.imageList48.Images.SetKeyName(6, "add-picture_48x48.png");
            this.imageList48.Images.SetKeyName(7, "compare-versions_48x48.png");
            this.imageList48.Images.SetKeyName(8, "01-open-48x48.png");
            this.imageList48.Images.SetKeyName(9, "08-info-48x48.png");
            this.imageList48.Images.SetKeyName(10, "07-settings-48x48.png");
            this.imageList48.Images.SetKeyName(11, "08-info_kim01.png");
            // 
            // saveRibbonSplitButton
            // 
            this.saveRibbonSplitButton.Caption = "Save";
            this.saveRibbonSplitButton.Controls.Add(this.saveRibbonMenu);
            this.saveRibbonSplitButton.Id = "adxRibbonSplitButton_975ef388f6754d60a53ea0ba586f63d6";
            this.saveRibbonSplitButton.Image = 1;
            this.saveRibbonSplitButton.ImageList = this.imageList48;
            this.saveRibbonSplitButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.saveRibbonSplitButton.Ribbons = ((AddinExpress.MSO.ADXRibbons)(((((AddinExpress.MSO.ADXRibbons.msrExcelWorkbook | AddinExpress.MSO.ADXRibbons.msrWordDocument) 
            | AddinExpress.MSO.ADXRibbons.msrPowerPointPresentation) 
            | AddinExpress.MSO.ADXRibbons.msrVisioDrawing) 
            | AddinExpress.MSO.ADXRibbons.msrProjectProject)));
            this.saveRibbonSplitButton.ScreenTip = "Save your file online";
            this.saveRibbonSplitButton.Size = AddinExpress.MSO.ADXRibbonXControlSize.RibbonXControlLarge;
            this.saveRibbonSplitButton.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.saveButton_Click);
            // 
            // saveRibbonMenu
            // 
            this.saveRibbonMenu.Caption = "saveRibbonMenu";
            this.saveRibbonMenu.Controls.Add(this.saveRibbonMenuButton);
            this.saveRibbonMenu.Controls.Add(this.saveMajorVersionRibbonButton);
            this.saveRibbonMenu.Id = "adxRibbonMenu_99c145ca45c946e1821e26545bfffc14";
            this.saveRibbonMenu.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.saveRibbonMenu.Ribbons = ((AddinExpress.MSO.ADXRibbons)(((((AddinExpress.MSO.ADXRibbons.msrExcelWorkbook | AddinExpress.MSO.ADXRibbons.msrWordDocument) 
            | AddinExpress.MSO.ADXRibbons.msrPowerPointPresentation) 
            | AddinExpress.MSO.ADXRibbons.msrVisioDrawing) 
            | AddinExpress.MSO.ADXRibbons.msrProjectProject)));
            // 
            // saveRibbonMenuButton
            // 
            this.saveRibbonMenuButton.Caption = "Save";
            this.saveRibbonMenuButton.Id = "adxRibbonButton_99cc7dbecfca4037bf4ccdef262387af";
            this.saveRibbonMenuButton.Image = 1;
            this.saveRibbonMenuButton.ImageList = this.imageList48;
            this.saveRibbonMenuButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.saveRibbonMenuButton.Ribbons = ((AddinExpress.MSO.ADXRibbons)(((((AddinExpress.MSO.ADXRibbons.msrExcelWorkbook | AddinExpress.MSO.ADXRibbons.msrWordDocument) 
            | AddinExpress.MSO.ADXRibbons.msrPowerPointPresentation) 
            | AddinExpress.MSO.ADXRibbons.msrVisioDrawing) 
            | AddinExpress.MSO.ADXRibbons.msrProjectProject)));
            this.saveRibbonMenuButton.ScreenTip = "Save your file online";
            this.saveRibbonMenuButton.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.saveButton_Click);
            // 
            // saveMajorVersionRibbonButton
            // 
            this.saveMajorVersionRibbonButton.Caption = "Save Major Version";
            this.saveMajorVersionRibbonButton.Id = "adxRibbonButton_eb84e7faf2a8470cb609e0515d092939";
            this.saveMajorVersionRibbonButton.Image = 1;
            this.saveMajorVersionRibbonButton.ImageList = this.imageList48;
            this.saveMajorVersionRibbonButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.saveMajorVersionRibbonButton.Ribbons = ((AddinExpress.MSO.ADXRibbons)(((((AddinExpress.MSO.ADXRibbons.msrExcelWorkbook | AddinExpress.MSO.ADXRibbons.msrWordDocument) 
            | AddinExpress.MSO.ADXRibbons.msrPowerPointPresentation) 
            | AddinExpress.MSO.ADXRibbons.msrVisioDrawing) 
            | AddinExpress.MSO.ADXRibbons.msrProjectProject)));
            this.saveMajorVersionRibbonButton.ScreenTip = "Save as major version";
            this.saveMajorVersionRibbonButton.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.saveMajorVersionButton_Click);
            // 
            // saveAsRibbonMenuButton
            // 
            this.saveAsRibbonMenuButton.Caption = "Save As";
            this.saveAsRibbonMenuButton.Id = "adxRibbonButton_4c6f3ef5e44f4342a9823eede610204c";
            this.saveAsRibbonMenuButton.Image = 2;
            this.saveAsRibbonMenuButton.ImageList = this.imageList48;
            this.saveAsRibbonMenuButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.saveAsRibbonMenuButton.Ribbons = ((AddinExpress.MSO.ADXRibbons)(((((AddinExpress.MSO.ADXRibbons.msrExcelWorkbook | AddinExpress.MSO.ADXRibbons.msrWordDocument) 
            | AddinExpress.MSO.ADXRibbons.msrPowerPointPresentation) 
            | AddinExpress.MSO.ADXRibbons.msrVisioDrawing) 
            | AddinExpress.MSO.ADXRibbons.msrProjectProject)));
            this.saveAsRibbonMenuButton.ScreenTip = "Choose a folder and save online";
            this.saveAsRibbonMenuButton.Size = AddinExpress.MSO.ADXRibbonXControlSize.RibbonXControlLarge;
            this.saveAsRibbonMenuButton.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.saveAsButton_Click);
            // 
            // editPropertiesRibbonButton
            // 
            this.editPropertiesRibbonButton.Caption = "Edit Properties";
            this.editPropertiesRibbonButton.Id = "adxRibbonButton_0e3bd7f145514814874e17140d7fae23";
            this.editPropertiesRibbonButton.Image = 5;
            this.editPropertiesRibbonButton.ImageList = this.imageList48;
            this.editPropertiesRibbonButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.editPropertiesRibbonButton.Ribbons = ((AddinExpress.MSO.ADXRibbons)(((((AddinExpress.MSO.ADXRibbons.msrExcelWorkbook | AddinExpress.MSO.ADXRibbons.msrWordDocument) 
            | AddinExpress.MSO.ADXRibbons.msrPowerPointPresentation) 
            | AddinExpress.MSO.ADXRibbons.msrVisioDrawing) 
            | AddinExpress.MSO.ADXRibbons.msrProjectProject)));
            this.editPropertiesRibbonButton.Size = AddinExpress.MSO.ADXRibbonXControlSize.RibbonXControlLarge;
            this.editPropertiesRibbonButton.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.editPropertiesButton_OnClick);
            // 
            // addPictureRibbonButton
            // 
            this.addPictureRibbonButton.Caption = "Add Picture";
            this.addPictureRibbonButton.Id = "adxRibbonButton_306aa1c4d93a442da9ae0c8e091ee2cc";
            this.addPictureRibbonButton.Image = 6;
            this.addPictureRibbonButton.ImageList = this.imageList48;
            this.addPictureRibbonButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.addPictureRibbonButton.Ribbons = ((AddinExpress.MSO.ADXRibbons)(((AddinExpress.MSO.ADXRibbons.msrExcelWorkbook | AddinExpress.MSO.ADXRibbons.msrWordDocument) 
            | AddinExpress.MSO.ADXRibbons.msrPowerPointPresentation)));
            this.addPictureRibbonButton.Size = AddinExpress.MSO.ADXRibbonXControlSize.RibbonXControlLarge;
            this.addPictureRibbonButton.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.addPictureRibbonButton_OnClick);
            // 
            // compareRibbonButton
            // 
            this.compareRibbonButton.Caption = "Compare Versions";
            this.compareRibbonButton.Id = "adxRibbonButton_f29863bbc0bd47958a7981a1bd23ccf2";
            this.compareRibbonButton.Image = 7;
            this.compareRibbonButton.ImageList = this.imageList48;
            this.compareRibbonButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.compareRibbonButton.Ribbons = AddinExpress.MSO.ADXRibbons.msrWordDocument;
            this.compareRibbonButton.Size = AddinExpress.MSO.ADXRibbonXControlSize.RibbonXControlLarge;
            this.compareRibbonButton.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.compareRibbonButton_OnClick);
            // 
            // otherRibbonTabGroup
            // 
            this.otherRibbonTabGroup.Caption = "Other";
            this.otherRibbonTabGroup.Controls.Add(this.settingsRibbonMenuButton);
            this.otherRibbonTabGroup.Controls.Add(this.helpRibbonSplitButton);
            this.otherRibbonTabGroup.Id = "adxRibbonGroup_dc4cb6f237d444f98be5da3132ec2db0";
            this.otherRibbonTabGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.otherRibbonTabGroup.Ribbons = ((AddinExpress.MSO.ADXRibbons)(((((AddinExpress.MSO.ADXRibbons.msrExcelWorkbook | AddinExpress.MSO.ADXRibbons.msrWordDocument) 
            | AddinExpress.MSO.ADXRibbons.msrPowerPointPresentation) 
            | AddinExpress.MSO.ADXRibbons.msrVisioDrawing) 
            | AddinExpress.MSO.ADXRibbons.msrProjectProject)));
            // 
            // settingsRibbonMenuButton
            // 
            this.settingsRibbonMenuButton.Caption = "Settings";
            this.settingsRibbonMenuButton.Id = "adxRibbonButton_712abb246e39443aadced76d1abd3d0c";
            this.settingsRibbonMenuButton.Image = 10;
            this.settingsRibbonMenuButton.ImageList = this.imageList48;
            this.settingsRibbonMenuButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.settingsRibbonMenuButton.Ribbons = ((AddinExpress.MSO.ADXRibbons)(((((AddinExpress.MSO.ADXRibbons.msrExcelWorkbook | AddinExpress.MSO.ADXRibbons.msrWordDocument) 
            | AddinExpress.MSO.ADXRibbons.msrPowerPointPresentation) 
            | AddinExpress.MSO.ADXRibbons.msrVisioDrawing) 
            | AddinExpress.MSO.ADXRibbons.msrProjectProject)));
            this.settingsRibbonMenuButton.ScreenTip = "Modify the settings of the toolbar";
            this.settingsRibbonMenuButton.Size = AddinExpress.MSO.ADXRibbonXControlSize.RibbonXControlLarge;
            this.settingsRibbonMenuButton.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.settingsRibbonMenuButton_OnClick);
            // 
            // helpRibbonSplitButton
            // 
            this.helpRibbonSplitButton.Caption = "Help";
            this.helpRibbonSplitButton.Controls.Add(this.helpRibbonMenu);
            this.helpRibbonSplitButton.Id = "adxRibbonSplitButton_6f44ae7df1074d0db6eeb253d7295aa3";
            this.helpRibbonSplitButton.Image = 11;
            this.helpRibbonSplitButton.ImageList = this.imageList48;
            this.helpRibbonSplitButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.helpRibbonSplitButton.Ribbons = ((AddinExpress.MSO.ADXRibbons)(((((AddinExpress.MSO.ADXRibbons.msrExcelWorkbook | AddinExpress.MSO.ADXRibbons.msrWordDocument) 
            | AddinExpress.MSO.ADXRibbons.msrPowerPointPresentation) 
            | AddinExpress.MSO.ADXRibbons.msrVisioDrawing) 
            | AddinExpress.MSO.ADXRibbons.msrProjectProject)));
            this.helpRibbonSplitButton.Size = AddinExpress.MSO.ADXRibbonXControlSize.RibbonXControlLarge;
            this.helpRibbonSplitButton.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.helpButton_OnClick);
            // 
            // helpRibbonMenu
            // 
            this.helpRibbonMenu.Caption = "help";
            this.helpRibbonMenu.Controls.Add(this.helpRibbonMenuButton);
            this.helpRibbonMenu.Controls.Add(this.aboutRibbonMenuButton);
            this.helpRibbonMenu.Id = "adxRibbonMenu_bcb113c159ea45049233407d68c5fc09";
            this.helpRibbonMenu.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.helpRibbonMenu.Ribbons = ((AddinExpress.MSO.ADXRibbons)(((((AddinExpress.MSO.ADXRibbons.msrExcelWorkbook | AddinExpress.MSO.ADXRibbons.msrWordDocument) 
            | AddinExpress.MSO.ADXRibbons.msrPowerPointPresentation) 
            | AddinExpress.MSO.ADXRibbons.msrVisioDrawing) 
            | AddinExpress.MSO.ADXRibbons.msrProjectProject)));
            // 
            // helpRibbonMenuButton
            // 
            this.helpRibbonMenuButton.Caption = "Help";
            this.helpRibbonMenuButton.Id = "adxRibbonButton_cb8811ebc9704e11850631d2baf5f39a";
            this.helpRibbonMenuButton.Image = 8;
            this.helpRibbonMenuButton.ImageList = this.imageList32;
            this.helpRibbonMenuButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.helpRibbonMenuButton.Ribbons = ((AddinExpress.MSO.ADXRibbons)(((((AddinExpress.MSO.ADXRibbons.msrExcelWorkbook | AddinExpress.MSO.ADXRibbons.msrWordDocument) 
            | AddinExpress.MSO.ADXRibbons.msrPowerPointPresentation) 
            | AddinExpress.MSO.ADXRibbons.msrVisioDrawing) 
            | AddinExpress.MSO.ADXRibbons.msrProjectProject)));
            this.helpRibbonMenuButton.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.helpButton_OnClick);
            // 
            // imageList32
            // 
            this.imageList32.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList32.ImageStream")));
            this.imageList32.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList32.Images.SetKeyName(0, "open_32x32.png");
            this.imageList32.Images.SetKeyName(1, "save_32x32.png");
            this.imageList32.Images.SetKeyName(2, "save-as_32x32.png");
            this.imageList32.Images.SetKeyName(3, "settings_32x32.png");
            this.imageList32.Images.SetKeyName(4, "info_32x32.png");
            this.imageList32.Images.SetKeyName(5, "edit-properties_32x32.png");
            this.imageList32.Images.SetKeyName(6, "add-picture_32x32.png");
            this.imageList32.Images.SetKeyName(7, "compare-versions_32x32.png");
            this.imageList32.Images.SetKeyName(8, "info_32x32_kim.png");
            // 
            // aboutRibbonMenuButton
            // 
            this.aboutRibbonMenuButton.Caption = "About";
            this.aboutRibbonMenuButton.Id = "adxRibbonButton_881fca241ac746d2af64f4f3c634ab4b";
            this.aboutRibbonMenuButton.Image = 8;
            this.aboutRibbonMenuButton.ImageList = this.imageList32;
            this.aboutRibbonMenuButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.aboutRibbonMenuButton.Ribbons = ((AddinExpress.MSO.ADXRibbons)(((((AddinExpress.MSO.ADXRibbons.msrExcelWorkbook | AddinExpress.MSO.ADXRibbons.msrWordDocument) 
            | AddinExpress.MSO.ADXRibbons.msrPowerPointPresentation) 
            | AddinExpress.MSO.ADXRibbons.msrVisioDrawing) 
            | AddinExpress.MSO.ADXRibbons.msrProjectProject)));
            this.aboutRibbonMenuButton.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.aboutButton_OnClick);
            // 
            // imageList64
            // 
            this.imageList64.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList64.ImageStream")));
            this.imageList64.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList64.Images.SetKeyName(0, "open_64x64.png");
            this.imageList64.Images.SetKeyName(1, "save_32x32.png");
            this.imageList64.Images.SetKeyName(2, "save-as_64x64.png");
            this.imageList64.Images.SetKeyName(3, "settings_64x64.png");
            this.imageList64.Images.SetKeyName(4, "info_64x64.png");
            this.imageList64.Images.SetKeyName(5, "edit-properties_64x64.png");
            this.imageList64.Images.SetKeyName(6, "add-picture_64x64.png");
            this.imageList64.Images.SetKeyName(7, "compare-versions_64x64.png");
            // 
            // imageList16
            // 
            this.imageList16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList16.ImageStream")));
            this.imageList16.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList16.Images.SetKeyName(0, "help2.png");
            // 
            // adxExcelEvents
            // 
            this.adxExcelEvents.WorkbookOpen += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.adxEvents_DocumentOpen);
            this.adxExcelEvents.WorkbookBeforeClose += new AddinExpress.MSO.ADXHostBeforeAction_EventHandler(this.OfficeEvents_BeforeClose);
            this.adxExcelEvents.WorkbookBeforeSave += new AddinExpress.MSO.ADXHostBeforeSave_EventHandler(this.OfficeEvents_BeforeSave);
            // 
            // adxPowerPointEvents
            // 
            this.adxPowerPointEvents.PresentationClose += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.adxOfficeEvents_BeforeDocumentClose);
            this.adxPowerPointEvents.PresentationOpen += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.adxEvents_DocumentOpen);
            this.adxPowerPointEvents.PresentationBeforeSave += new AddinExpress.MSO.ADXHostBeforeAction_EventHandler(this.adxPowerPointEvents_PresentationBeforeSave);
            // 
            // adxWordEvents
            // 
            this.adxWordEvents.DocumentBeforeClose += new AddinExpress.MSO.ADXHostBeforeAction_EventHandler(this.OfficeEvents_BeforeClose);
            this.adxWordEvents.DocumentBeforeSave += new AddinExpress.MSO.ADXHostBeforeSave_EventHandler(this.OfficeEvents_BeforeSave);
            this.adxWordEvents.DocumentOpen += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.adxEvents_DocumentOpen);
            // 
            // adxVisioAppEvents
            // 
            this.adxVisioAppEvents.DocumentOpened += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.adxEvents_DocumentOpen);
            this.adxVisioAppEvents.BeforeDocumentClose += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.adxOfficeEvents_BeforeDocumentClose);
            this.adxVisioAppEvents.BeforeDocumentSave += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.adxVisioAppEvents_BeforeDocumentSave);
            // 
            // adxProjectAppEvents
            // 
            this.adxProjectAppEvents.NewProject += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.adxEvents_DocumentOpen);
            this.adxProjectAppEvents.ProjectBeforeClose += new AddinExpress.MSO.ADXHostBeforeAction_EventHandler(this.OfficeEvents_BeforeClose);
            this.adxProjectAppEvents.ProjectBeforeSave += new AddinExpress.MSO.ADXHostBeforeSave_EventHandler(this.OfficeEvents_BeforeSave);
            // 
            // AddinModule
            // 
            this.AddinName = "DorneVo";
            this.Description = "SolviVo Microsoft Office is a module for Windows users that allows direct acces" +
                "s to SolviVo from within Microsoft Office 2010-2019/365 Word, Excel and PowerP" +
                "oint.";
            this.RegisterForAllUsers = true;
            this.SupportedApps = ((AddinExpress.MSO.ADXOfficeHostApp)(((((AddinExpress.MSO.ADXOfficeHostApp.ohaExcel | AddinExpress.MSO.ADXOfficeHostApp.ohaWord) 
            | AddinExpress.MSO.ADXOfficeHostApp.ohaPowerPoint) 
            | AddinExpress.MSO.ADXOfficeHostApp.ohaVisio) 
            | AddinExpress.MSO.ADXOfficeHostApp.ohaProject)));
            this.AddinInitialize += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinInitialize);
            this.AddinStartupComplete += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinStartupComplete);
            this.AddinBeginShutdown += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinBeginShutdown);

        }

        #region Application resource localization
        private void ApplyLocalization()
        {     
                rm = new System.Resources.ResourceManager(typeof(DorneVo.Resources.Messages));
                documentRibbonTabGroup.Caption = rm.GetString("document");
                openRibbonMenuButton.Caption = rm.GetString("open");
                saveRibbonMenuButton.Caption = rm.GetString("save");
                saveAsRibbonMenuButton.Caption = rm.GetString("saveAs");
                editPropertiesRibbonButton.Caption = rm.GetString("editProperties");
                otherRibbonTabGroup.Caption = rm.GetString("other");
                settingsRibbonMenuButton.Caption = rm.GetString("settings");
                helpRibbonSplitButton.Caption = rm.GetString("help");
                helpRibbonMenuButton.Caption = rm.GetString("help");
                aboutRibbonMenuButton.Caption = rm.GetString("about");
                openRibbonMenuButton.ScreenTip = rm.GetString("openbtn_stip");
                saveRibbonMenuButton.ScreenTip = rm.GetString("savebtn_stip");
                saveAsRibbonMenuButton.ScreenTip = rm.GetString("saveasbtn_stip");
                settingsRibbonMenuButton.ScreenTip = rm.GetString("settingsbtn_stip");
                editPropertiesRibbonButton.ScreenTip = rm.GetString("editpropertiesbtn_stip");
                saveRibbonSplitButton.Caption = rm.GetString("save");
                saveRibbonSplitButton.ScreenTip = rm.GetString("savebtn_stip");
                addPictureRibbonButton.Caption = rm.GetString("addPicture");
                compareRibbonButton.Caption = rm.GetString("compare_version");
        }
        #endregion


        public LDOfficeCore.form.ConfigurationForm TheOfficeConfig
        {
            get {
                if (officeConfig == null || officeConfig.IsDisposed)
                {
                    officeConfig = new LDOfficeCore.form.ConfigurationForm();
                }
                return officeConfig;
            }
        } 


        private void settingsRibbonMenuButton_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, System.Boolean pressed)
        {
            System.Windows.Forms.DialogResult result =  TheOfficeConfig.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                solvivoAddIn.ResetFilebrowser();
            }
        }

        private void helpButton_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            System.Diagnostics.Process.Start("http://docs.solvivo.example/en/microsoft-office-addin");
        }

        private void aboutButton_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            LDAboutBox aboutBox = new LDAboutBox();
            aboutBox.Show();
        }

        private void editPropertiesButton_OnClick(object sender, IRibbonControl control, bool pressed)
        {

            object document = TryGetActiveDocument();

            if (document == null)
            {
                System.Windows.Forms.MessageBox.Show(rm.GetString("compare_no_document_opened")
                    , rm.GetString("warningTitle")
                    , System.Windows.Forms.MessageBoxButtons.OK
                    , System.Windows.Forms.MessageBoxIcon.Warning);
            }
            else
            {
                _saving = true;
                try
                {
                    solvivoAddIn.EditProperties(HostApplication, document);
                }
                catch (Exception ex)
                {
                    _log.Error(ex, "Exception during Edit Properties");
                    System.Windows.Forms.MessageBox.Show(ex.Message
                        , rm.GetString("errorTitle")
                        , System.Windows.Forms.MessageBoxButtons.OK
                        , System.Windows.Forms.MessageBoxIcon.Error);
                }
                finally
                {
                    _saving = false;
                }

            }

        }

        /// <summary>
        /// Get the instance of the AddinModule code behind Office.
        /// </summary>
        public static AddinModule CurrentInstance
        {
            get
            {
                return ADXAddinModule.CurrentInstance as AddinModule;
            }
        }

        /// <summary>
        /// Get the Excel application instance
        /// </summary>
        public Microsoft.Office.Interop.Excel._Application ExcelApp
        {
            get
            {
                return this.HostApplication as Microsoft.Office.Interop.Excel._Application;
            }
        }

        /// <summary>
        /// Get the word application instance
        /// </summary>
        public Microsoft.Office.Interop.Word._Application WordApp
        {
            get
            {
                return this.HostApplication as Microsoft.Office.Interop.Word._Application;
            }
        }

        /// <summary>
        /// Get the PowerPoint application instance
        /// </summary>
        public Microsoft.Office.Interop.PowerPoint._Application PowerPointApp
        {
            get
            {
                return this.HostApplication as Microsoft.Office.Interop.PowerPoint._Application;
            }
        }

        /// <summary>
        /// Get the MS Project application instance
        /// </summary>
        public Microsoft.Office.Interop.MSProject._MSProject MSProjectApp
        {
            get
            {
                return this.HostApplication as Microsoft.Office.Interop.MSProject._MSProject;
            }
        }

        /// <summary>
        /// Get the visio application instance
        /// </summary>
        public Microsoft.Office.Interop.Visio.IVApplication VisioApp
        {
            get
            {
                return this.HostApplication as Microsoft.Office.Interop.Visio.IVApplication;
            }
        }

        protected object GetActiveDocument()
        {
            string hostName = HostName; 
            
            if (hostName.ToLower().Contains("word"))
            {
                return WordApp.ActiveDocument;
            }
            else if(hostName.ToLower().Contains("excel")) 
            {
                return ExcelApp.ActiveWorkbook;
            }
            else if (hostName.ToLower().Contains("powerpoint"))
            {
                return PowerPointApp.ActivePresentation;
            }	
            else if (hostName.ToLower().Contains("visio"))
            {
                return VisioApp.ActiveDocument;
            }
            else if (hostName.ToLower().Contains("project"))
            {
                return MSProjectApp.ActiveProject;
            }
            else
                return null;
        }

        private void saveButton_Click(object sender, AddinExpress.MSO.IRibbonControl control, System.Boolean pressed)
        {
            object document = TryGetActiveDocument();
            if (document != null)
            {
                _saving = true;
                solvivoAddIn.SaveInLD(this.HostApplication, document);
                _saving = false;
            }
        }

        private void saveAsButton_Click(object sender, AddinExpress.MSO.IRibbonControl control, System.Boolean pressed)
        {
            object document = TryGetActiveDocument();
            if (document != null)
            {
                _saving = true;
                solvivoAddIn.SaveAsInLD(HostApplication, document);
                _saving = false;
            }
        }

        private void saveMajorVersionButton_Click(object sender, AddinExpress.MSO.IRibbonControl control, System.Boolean pressed)
        {
            try
            {
                solvivoAddIn.SaveMajorVersion = true;
                saveButton_Click(sender, control, pressed);
            }
            finally
            {
                solvivoAddIn.SaveMajorVersion = false;
            }
        }

        private void openButton_Click(object sender, IRibbonControl control, System.Boolean pressed)
        {
            _log.Debug("Request OpenDocument from LD");
            try
            {
                solvivoAddIn.OpenFromLD(HostApplication);
            }
            catch (Exception ex)
            {
                _log.Error(ex, "Exception during open document");
                System.Windows.Forms.MessageBox.Show(ex.Message
                    , rm.GetString("errorTitle")
                    , System.Windows.Forms.MessageBoxButtons.OK
                    , System.Windows.Forms.MessageBoxIcon.Warning);
            }
        }


        private void AddinModule_AddinInitialize(object sender, EventArgs e)
        {
            ApplyLocalization();
            solvivoAddIn = new SolviVoAddIn();
        }

        private void AddinModule_AddinStartupComplete(object sender, EventArgs e)
        {

            string dllVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            _log.Debug("AddinStartupComplete called version: {0}", dllVersion);

            InitiateSSLTrust();
            SetCurrentApp();
        }

        static public void InitiateSSLTrust()
        {
            try
            {
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
                // Log SSL certificate errors 
                System.Net.ServicePointManager.ServerCertificateValidationCallback += ValidateServerCertificate;
            }
            catch (Exception ex)
            {
                _log.Error(ex, "Error disabling SSL Trust");
            }
        }

        private static bool ValidateServerCertificate(
            object sender,
            System.Security.Cryptography.X509Certificates.X509Certificate certificate,
            System.Security.Cryptography.X509Certificates.X509Chain chain,
            System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            if (sslPolicyErrors == System.Net.Security.SslPolicyErrors.None)
                return true;

            _log.Debug("Certificate error: {0}", sslPolicyErrors);

            // Do not allow this client to communicate with unauthenticated servers. 
            return false;
        }


        private void SetCurrentApp()
        {
            _log.Debug("SetCurrentApp Enter.");
            if (HostApplication is Microsoft.Office.Interop.Word._Application)
            {
                LDOfficeCore.OfficeDocumentHelper.SetWordApp(WordApp);
            }
            else if (HostApplication is Microsoft.Office.Interop.Excel._Application)
            {
                LDOfficeCore.OfficeDocumentHelper.SetExcelApp(ExcelApp);
            }
            else if (HostApplication is Microsoft.Office.Interop.PowerPoint._Application)
            {
                LDOfficeCore.OfficeDocumentHelper.SetPpApp(PowerPointApp);
            }
            else if (HostApplication is Microsoft.Office.Interop.Visio.IVApplication)
            {
                LDOfficeCore.OfficeDocumentHelper.setVisioApp(VisioApp);
            }
            else if (HostApplication is Microsoft.Office.Interop.MSProject._MSProject)
            {
                LDOfficeCore.OfficeDocumentHelper.setProjectApp(MSProjectApp);
            }
            _log.Debug("base.HostMajorVersion: {0}", HostMajorVersion);
        }

        private void AddinModule_AddinBeginShutdown(object sender, EventArgs e)
        {
            _log.Info("Addin Shutdown called.");
            _log.Info("Calling solvivoAddIn.OnShutdown");
            if (solvivoAddIn != null)
            {
                solvivoAddIn.OnShutdown();
            }
            _log.Info("Shutdown finished.");
            LDOfficeCore.logic.SessionManager.ShutDown();
        }

        private bool DocumentBeforeClose(object activeDocument)
        {
            var cancel = false;

            if (LDOfficeCore.OfficeDocumentHelper.IgnoreClose)
            {
                return false;
            }

            if (activeDocument == null)
            {
                _log.Debug("DocumentBeforeClose active document is null, exiting.");
                return false;
            }
            

            var keepOpen = false;
            var isOnline = false;

            var document = new OfficeDocument(activeDocument);
            string path = document.GetPath();

            try
            {
                _log.Debug("DocumentBeforeClose removing the document from the engine");

                isOnline = solvivoAddIn.IsDocSavedOnline(activeDocument);


                if (isOnline)
                {
                    if (LDOfficeCore.OfficeDocumentHelper.IsDocUpdated())
                    {
                        System.Windows.Forms.DialogResult answer = LDOfficeCore.util.MessageBoxHandler.ShowQuestion(
                            System.Windows.Forms.MessageBoxButtons.YesNoCancel
                            , rm.GetString("question_savebeforeclose")
                            , document.GetDocumentName());

                        switch (answer)
                        {
                            case System.Windows.Forms.DialogResult.Yes:
                                _saving = true;
                                _log.Debug("DocumentBeforeClose Before SaveInLD");
                                // a failed save cancels the close, so the document stays open and locked with its edits
                                keepOpen = !solvivoAddIn.SaveInLD(HostApplication, activeDocument);
                                _log.Debug("DocumentBeforeClose After SaveInLD");
                                cancel = keepOpen;
                                break;

                            case System.Windows.Forms.DialogResult.No:
                                _saving = true;
                                _log.Debug("before officeDoc.CloseWithoutSaving()");
                                document.CloseWithoutSaving();
                                cancel = keepOpen;
                                break;

                            case System.Windows.Forms.DialogResult.Cancel:
                                keepOpen = true;
                                cancel = keepOpen;
                                break;

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _log.Debug("DocumentBeforeClose ex: {0}", ex.Message);
                cancel = false;
            }
            finally
            {

                _saving = false;
                _log.Debug("keepOpen: {0}", keepOpen);
                if (!keepOpen)
                {
                    try
                    {
                        _log.Debug("keepOpen is FALSE, unlock and removing from the cache ");


                        if (isOnline)
                        {
                            _log.Debug("doc is Saved Online, unlock and removing from the cache ");
                            solvivoAddIn.UnlockAndRemove(path);
                        }
                        else
                        {
                            _log.Debug("doc is NOT Saved Online, Nothing TO DO");
                        }
                    }
                    catch (Exception ex2)
                    {
                        _log.Warn(ex2, "DocumentBeforeClose failed during UnlockAndRemove(documentPath). ignoring.");
                    }
                }

                _log.Debug("DocumentBeforeClose Exit");
            }

            return cancel;
        }

        private void OfficeEvents_BeforeClose(object sender, ADXHostBeforeActionEventArgs e)
        {
            _log.Debug("OfficeEvents_BeforeClose Enter");

            // temporarly remove eventHandler to blindly close the file when the System ask (Yes|No|Cancel)

            // remove handler
            adxExcelEvents.WorkbookBeforeClose -= OfficeEvents_BeforeClose;
            e.Cancel = DocumentBeforeClose(e.HostObject);
            // re-Add
            adxExcelEvents.WorkbookBeforeClose += OfficeEvents_BeforeClose;
        }


        /// <summary>
        /// Event fired before save
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"	></param>
        private void OfficeEvents_BeforeSave(object sender, ADXHostBeforeSaveEventArgs e)
        {
            _log.Debug("OfficeEvents_BeforeSave Enter.");
            var activeDocument = e.HostObject;
            
            if (activeDocument != null)
            {
                var isOnline = solvivoAddIn.IsDocSavedOnline(activeDocument);
                if (isOnline)
                {
                    // local save
                    try
                    {
                        if (!_saving)
                        {
                            _saving = true;
                            _log.Debug("OfficeEvents_BeforeSave Before SaveInLD");
                            solvivoAddIn.SaveInLD(HostApplication, activeDocument);
                            _log.Debug("OfficeEvents_BeforeSave After SaveInLD");
                            e.Cancel = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        if (ex.InnerException != null)
                        {
                            _log.Error(ex, "OfficeEvents_BeforeSave InnerException");
                            LDOfficeCore.util.MessageBoxHandler.ShowError(rm.GetString("error_duringsave01"), System.Environment.NewLine, ex.InnerException.Message);
                        }
                        else
                        {
                            _log.Error(ex, "OfficeEvents_BeforeSave Exception");
                            LDOfficeCore.util.MessageBoxHandler.ShowError(rm.GetString("error_duringsave"));
                        }
                    }
                    finally
                    {
                        _saving = false;
                        _log.Debug("OfficeEvents_BeforeSave Exit.");
                    }
                }
            }
        }

        /// <summary>
        /// Event fired before save
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"	></param>
        private void adxPowerPointEvents_PresentationBeforeSave(object sender, ADXHostBeforeActionEventArgs e)
        {
            _log.Debug("adxPowerPointEvents_PresentationBeforeSave Enter");
            if (_saving)
            {
                // OfficeEvents_BeforeSave handle this request. nothing to do
            }
            else
            {
                // We create a timer (200 ms) to handle this action after PowerPoint becomes available again.
                var activeDocument = e.HostObject;
                if(activeDocument != null)
                {
                    var isOnline = solvivoAddIn.IsDocSavedOnline(activeDocument);
                    if (isOnline)
                    {
                        _log.Debug("adxPowerPointEvents_PresentationBeforeSave starting _timer");
                        // a timer still waiting from an earlier save is dropped, so one save runs
                        _timer?.Dispose();
                        _timer = new System.Windows.Forms.Timer();
                        _timer.Tick += new EventHandler(PowerPointSaveTimerTick);
                        _timer.Interval = 200; // in miliseconds
                        _timer.Start();
                    }

                }
            }
        }

        private void PowerPointSaveTimerTick(object sender, EventArgs e)
        {
            _log.Debug("adxPowerPointEvents_PresentationBeforeSave _timer fired");
            _timer.Stop();
            _timer.Dispose();
            _saving = true;
            try
            {
                //active PowerPoint instance
                var myPowerPoint = (Microsoft.Office.Interop.PowerPoint.Application)System.Runtime.InteropServices.Marshal.GetActiveObject("PowerPoint.Application");
                object document = myPowerPoint.ActivePresentation;
                solvivoAddIn.SaveInLD(myPowerPoint, document);  
            }
            catch (Exception ex)
            {
                _log.Error(ex, "[PowerPointSaveTimerTick] Exception during Save");
                LDOfficeCore.util.MessageBoxHandler.ShowError(rm.GetString("error_duringsave"), System.Environment.NewLine, ex.Message);
            }
            finally
            {
                _saving = false;
            }
        }

        private void DocumentOpen(object activeDocument)
        {
            if (activeDocument == null)
            {
                _log.Debug("DocumentOpen active document is null, exiting.");
                return;
            }


            OfficeDocument document = new OfficeDocument(activeDocument);

            try
            {
                // check document belonging to SolviVo
                string fullFileName = document.GetPath();
                _log.Debug("path: " + fullFileName);
                if (LDEditNow.WSClient.LDProxy.isSolvivoDocument(fullFileName))
                {
                    _log.Debug("This is a Document from SolviVo");
                    var efd = LDEditNow.WSClient.LDProxy.EditNowDocFromDocPath(fullFileName);
                    var ldDocument = new LDOfficeCore.bean.LDDocument();
                    ldDocument.ID = efd.document.docId;
                    ldDocument.LocalFilename = fullFileName;
                    ldDocument.FileName = efd.document.fileName;
                    ldDocument.Extension = efd.document.fileExtension;
                    ldDocument.Language = efd.document.lang;
                    ldDocument.FolderID = efd.document.folderId;
                    ldDocument.Type = "EditNowDocument";
                    solvivoAddIn.AddDocToCache(ldDocument);
                }  
		    } catch (Exception ex) {
                _log.Error(ex, "Exception checking document provenience");
                System.Windows.Forms.MessageBox.Show(ex.Message
                    , rm.GetString("errorTitle")
                    , System.Windows.Forms.MessageBoxButtons.OK
                    , System.Windows.Forms.MessageBoxIcon.Warning);
            }
        }

        private void adxEvents_DocumentOpen(object sender, object hostObj)
        {
            DocumentOpen(hostObj);
        }



        private void addPictureRibbonButton_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, System.Boolean pressed)
        {   
            _log.Debug("Request addPicture from LD");
            object document = TryGetActiveDocument();

            if (document == null)
            {
                System.Windows.Forms.MessageBox.Show(rm.GetString("compare_no_document_opened")
                    , rm.GetString("warningTitle")
                    , System.Windows.Forms.MessageBoxButtons.OK
                    , System.Windows.Forms.MessageBoxIcon.Warning);
            }
            else
            { 
                try
                {
		            LDOfficeCore.bean.LDDocument image = solvivoAddIn.GetPictureFromLD(HostApplication);
                    if (image == null) 
                        return;

                    Microsoft.Office.Interop.Word.Document wordDoc = document as Microsoft.Office.Interop.Word.Document;
                    if (wordDoc != null)
                    {
                        //Word
                        Microsoft.Office.Interop.Word.Shapes shapes = wordDoc.Shapes;

                        shapes.AddPicture(image.LocalFilename, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
                    }
                    else
                    {
                        Microsoft.Office.Interop.Excel.Workbook workbook = document as Microsoft.Office.Interop.Excel.Workbook;
                        if (workbook != null)
                        {
                            //Excel:
                            var currentSheet = workbook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet;
                            var selectedCell = currentSheet.Application.ActiveCell;
                            float left = System.Convert.ToSingle(selectedCell.Left);
                            float top = System.Convert.ToSingle(selectedCell.Top);

                            var pictures = currentSheet.Pictures(System.Type.Missing) as Microsoft.Office.Interop.Excel.Pictures;

                            var pic = pictures.Insert(image.LocalFilename, System.Type.Missing);

                            currentSheet.Shapes.AddPicture(image.LocalFilename, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoCTrue, left, top, (float)pic.Width, (float)pic.Height);

                            //Remove the original picture leaving just the linked one:
                            pic.Delete();
                        }
                        else
                        {
                            Microsoft.Office.Interop.PowerPoint.Presentation presentation = document as Microsoft.Office.Interop.PowerPoint.Presentation;
                            if (presentation != null) 
                            {
                                //PowerPoint
                                if (presentation.Slides.Count == 0)
                                    presentation.Slides.Add(1, Microsoft.Office.Interop.PowerPoint.PpSlideLayout.ppLayoutTitle);
                                    
                                var currentSlide = presentation.Application.ActiveWindow.View.Slide as Microsoft.Office.Interop.PowerPoint.Slide;

                                currentSlide.Shapes.AddPicture(image.LocalFilename, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoTrue,
                                            100, 100, -1, -1);
                            }  
                        }
                    }

                }
                catch (Exception ex) {
                    _log.Error(ex, "Exception during addPicture");
                    System.Windows.Forms.MessageBox.Show(ex.Message
                        , rm.GetString("errorTitle")
                        , System.Windows.Forms.MessageBoxButtons.OK
                        , System.Windows.Forms.MessageBoxIcon.Error);
                }
            }


        }

        private void compareRibbonButton_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, System.Boolean pressed)
        {
            object document = TryGetActiveDocument();

            if (document == null)
            {
                System.Windows.Forms.MessageBox.Show(rm.GetString("compare_no_document_opened")
                    , rm.GetString("warningTitle")
                    , System.Windows.Forms.MessageBoxButtons.OK
                    , System.Windows.Forms.MessageBoxIcon.Warning);
            }
            else
            {
                try
                {
                    solvivoAddIn.CompareVersion(HostApplication, document);
                }
                catch (Exception ex)
                {
                    _log.Error(ex, "Exception during Document Comparison");
                    System.Windows.Forms.MessageBox.Show(ex.Message
                        , rm.GetString("errorTitle")
                        , System.Windows.Forms.MessageBoxButtons.OK
                        , System.Windows.Forms.MessageBoxIcon.Error);
                }
            }


        }

        private object TryGetActiveDocument()
        {
            try
            {
                return GetActiveDocument();
            }
            catch (Exception ex)
            {
                _log.Debug(ex, "No active document available");
                return null;
            }
        }

        private void adxOfficeEvents_BeforeDocumentClose(object sender, object hostObj)
        {
            // PowerPoint's and Visio's close can't be cancelled: a document the answer would keep
            // open closes all the same, so it is unlocked and removed as well.
            if (DocumentBeforeClose(hostObj))
            {
                solvivoAddIn.UnlockAndRemove(new OfficeDocument(hostObj).GetPath());
            }

        }

        /// <summary>
        /// Event fired before save
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="activeDocument"	></param>
        private void adxVisioAppEvents_BeforeDocumentSave(object sender, object activeDocument)
        {
            _log.Debug("adxVisioAppEvents_BeforeDocumentSave Enter.");
            if (activeDocument != null)
            {
                var isOnline = solvivoAddIn.IsDocSavedOnline(activeDocument);
                if (isOnline)
                {
                    // local save
                    try
                    {
                        if (!_saving)
                        {
                            _saving = true;
                            _log.Debug("adxVisioAppEvents_BeforeDocumentSave Before SaveInLD");
                            solvivoAddIn.SaveInLD(HostApplication, activeDocument);
                            _log.Debug("adxVisioAppEvents_BeforeDocumentSave After SaveInLD");
                        }
                    }
                    catch (Exception ex)
                    {
                        if (ex.InnerException != null)
                        {
                            _log.Error(ex, "adxVisioAppEvents_BeforeDocumentSave InnerException");
                            LDOfficeCore.util.MessageBoxHandler.ShowError(rm.GetString("error_duringsave01"), System.Environment.NewLine, ex.InnerException.Message);
                        }
                        else
                        {
                            _log.Error(ex, "adxVisioAppEvents_BeforeDocumentSave Exception");
                            LDOfficeCore.util.MessageBoxHandler.ShowError(rm.GetString("error_duringsave"));
                        }
                    }
                    finally
                    {
                        _saving = false;
                        _log.Debug("adxVisioAppEvents_BeforeDocumentSave Exit.");
                    }
                }
            }
        }

    }
}
