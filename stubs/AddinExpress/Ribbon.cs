// Stand-in for the Add-in Express framework (part of the Office host): not a rebuild of it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AddinExpress.MSO
{
    [Flags]
    public enum ADXRibbons
    {
        msrNone = 0,
        msrWordDocument = 1,
        msrExcelWorkbook = 2,
        msrPowerPointPresentation = 4,
        msrVisioDrawing = 8,
        msrProjectProject = 16
    }

    public enum ADXRibbonXControlSize
    {
        RibbonXControlRegular = 0,
        RibbonXControlLarge = 1
    }

    /// <summary>The ribbon control that raised an action.</summary>
    public interface IRibbonControl
    {
        string Id { get; }
    }

    public delegate void ADXRibbonOnAction_EventHandler(object sender, IRibbonControl control, bool pressed);

    /// <summary>What the ribbon tab, groups, buttons and menus share.</summary>
    public class ADXRibbonComponent : Component, IRibbonControl
    {
        public ADXRibbonComponent(IContainer container)
        {
            container.Add(this);
        }

        public event ADXRibbonOnAction_EventHandler OnClick;

        public string Caption { get; set; }

        public string Id { get; set; }

        public int Image { get; set; } = -1;

        public ImageList ImageList { get; set; }

        public Color ImageTransparentColor { get; set; }

        public ADXRibbons Ribbons { get; set; }

        public string ScreenTip { get; set; }

        public ADXRibbonXControlSize Size { get; set; }

        /// <summary>The controls inside this one, in order.</summary>
        public List<ADXRibbonComponent> Controls { get; } = new List<ADXRibbonComponent>();

        /// <summary>Raises OnClick with this control, as the ribbon does when the user clicks it.</summary>
        public void Click()
        {
            OnClick?.Invoke(this, this, false);
        }
    }

    public class ADXRibbonTab : ADXRibbonComponent
    {
        public ADXRibbonTab(IContainer container) : base(container)
        {
        }
    }

    public class ADXRibbonGroup : ADXRibbonComponent
    {
        public ADXRibbonGroup(IContainer container) : base(container)
        {
        }
    }

    public class ADXRibbonButton : ADXRibbonComponent
    {
        public ADXRibbonButton(IContainer container) : base(container)
        {
        }
    }

    public class ADXRibbonSplitButton : ADXRibbonComponent
    {
        public ADXRibbonSplitButton(IContainer container) : base(container)
        {
        }
    }

    public class ADXRibbonMenu : ADXRibbonComponent
    {
        public ADXRibbonMenu(IContainer container) : base(container)
        {
        }
    }
}
