// Example: does the Smart Client's part for the plug-in EvdeVel, and no more. It creates the
// plug-in's definition, calls Init, and shows the view of the plug-in's workspace on a form, with
// the side panels placed in that workspace on its left.
using System;
using System.Windows.Forms;
using EvdeVel;
using VideoOS.Platform.Client;

namespace SmartClientHost
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();

            SCWorkSpaceDefinition definition = new SCWorkSpaceDefinition();
            definition.Init();
            WorkSpacePlugin workSpace = definition.WorkSpacePlugins[0];
            workSpace.Init();

            Form form = new Form { Text = workSpace.ViewAndLayoutItem.Name, Width = 1100, Height = 640 };
            ViewItemPlugin viewItem = workSpace.ViewAndLayoutItem.ViewItemPlugins[0];
            viewItem.Init();
            Control view = viewItem.GenerateViewItemManager().GenerateViewItemUserControl();
            view.Dock = DockStyle.Fill;
            form.Controls.Add(view);

            foreach (SidePanelPlugin sidePanel in definition.SidePanelPlugins)
            {
                sidePanel.Init();
                if (sidePanel.SidePanelPlaceDefinitions.Exists(place => place.WorkSpaceId == workSpace.Id))
                {
                    Control panel = sidePanel.GenerateUserControl();
                    panel.Dock = DockStyle.Left;
                    form.Controls.Add(panel);
                }
            }

            Application.Run(form);
            definition.Close();
        }
    }
}
