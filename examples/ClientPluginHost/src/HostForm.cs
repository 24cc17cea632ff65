// Example: the LPR client program's part for a client plug-in, and no more. The LPR client itself
// is not in this project. This window logs in to a data server, loads one IClientPlugin, gives it
// this IClientMaster, registers its events and shows its control above a journal grid.
using System;
using System.Reflection;
using System.Windows.Forms;
using ObnoRel;

namespace ClientPluginHost
{
    /// <summary>
    /// Stands in for the client's side of IClientMaster: the plate box feeds GetFilter, the Search
    /// button raises OnSearchButtonClick, and Populate fills the grid with the records passed to
    /// it.
    /// </summary>
    public class HostForm : Form, IClientMaster
    {
        public event SearchButtonClickHandler OnSearchButtonClick;

        private readonly DataServerClient client;
        private readonly TextBox textBoxPlate = new TextBox { Dock = DockStyle.Fill };
        private readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };

        public HostForm(DataServerClient client, IClientPlugin plugin)
        {
            this.client = client;
            Text = "Client plug-in host - " + plugin.DispName;
            Size = new System.Drawing.Size(800, 600);
            grid.Columns.Add("colDateTime", "Date/Time");
            grid.Columns.Add("colPlateNumber", "Plate number");
            grid.Columns.Add("colCameraName", "Camera");
            grid.Columns.Add("colComments", "Comments");

            Button buttonSearch = new Button { Text = "Search", Dock = DockStyle.Right };
            // Raised only when a plug-in has subscribed; the sender is this form.
            buttonSearch.Click += (s, e) => { if (OnSearchButtonClick != null) OnSearchButtonClick(this); };
            Panel searchPanel = new Panel { Dock = DockStyle.Top, Height = 24 };
            // The text box is added first so that its Fill takes whatever width the label on the
            // left and the button on the right leave.
            searchPanel.Controls.Add(textBoxPlate);
            searchPanel.Controls.Add(new Label { Text = "Plate number:", Dock = DockStyle.Left, Width = 90 });
            searchPanel.Controls.Add(buttonSearch);

            Control pluginControl = plugin.GetControl();
            pluginControl.Dock = DockStyle.Top;
            // Docking is applied from the last control added to the first, so the search panel
            // takes the top edge, the plug-in control docks under it and the grid fills the rest.
            Controls.Add(grid);
            Controls.Add(pluginControl);
            Controls.Add(searchPanel);
        }

        public bool CheckConnection()
        {
            string errorMessage;
            // On failure the client's message is shown and the caller gets false.
            if (client.CheckConnection(out errorMessage))
                return true;
            MessageBox.Show(errorMessage, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        public LicensePlateFilter GetFilter()
        {
            // Only the plate number is set; every other field keeps LicensePlateFilter's open
            // defaults.
            return new LicensePlateFilter { PlateNumber = textBoxPlate.Text.Trim() };
        }

        public DataServerClient GetClient()
        {
            return client;
        }

        public void Populate(LicensePlateCollection records)
        {
            // Replaces all rows; the four values follow the column order set in the constructor.
            grid.Rows.Clear();
            foreach (LicensePlate lp in records)
                grid.Rows.Add(lp.RegDateTime, lp.LicensePlateNumber, lp.CameraName, lp.Comments);
        }

        public void SetUIControlForAutoTheming(Control control)
        {
            // Theming here only passes the form's font on.
            control.Font = Font;
        }

        /// <summary>
        /// ClientPluginHost.exe PLUGIN.dll HOST[:PORT] USER PASSWORD
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            // Exit code 2 means wrong usage and 1 a missing plug-in or a failed login; 0 comes
            // after the window closes.
            if (args.Length < 4)
            {
                Console.Error.WriteLine("usage: ClientPluginHost.exe PLUGIN.dll HOST[:PORT] USER PASSWORD");
                return 2;
            }
            IClientPlugin plugin = LoadPlugin(args[0]);
            if (plugin == null)
            {
                Console.Error.WriteLine("no IClientPlugin in " + args[0]);
                return 1;
            }

            DataServerClient client = new DataServerClient();
            // For example, "server:9000" sets Host to "server" and Port to 9000; without a colon
            // Port is left as it is, and a non-numeric port makes int.Parse throw.
            string[] hostPort = args[1].Split(':');
            client.Host = hostPort[0];
            if (hostPort.Length > 1)
                client.Port = int.Parse(hostPort[1]);
            string errorMessage;
            int errorCode;
            // Login is tried only after Connect succeeds.
            if (!client.Connect(5000, out errorMessage) || !client.Login(args[2], args[3], out errorCode))
            {
                Console.Error.WriteLine("Cannot log in to the data server " + args[1] + " " + errorMessage);
                return 1;
            }

            Application.EnableVisualStyles();
            // The culture is applied before the form is built, and Init gets the form before the
            // plug-in's events are registered; Run blocks until the window closes, and only then
            // does the client disconnect.
            plugin.AdjustCulture();
            HostForm form = new HostForm(client, plugin);
            plugin.Init(form);
            client.RegisterServerEvents(plugin.RegisteredEvents);
            Application.Run(form);
            client.Disconnect();
            return 0;
        }

        /// <summary>
        /// The first public type of the DLL that implements IClientPlugin, created with its
        /// parameterless constructor.
        /// </summary>
        public static IClientPlugin LoadPlugin(string path)
        {
            // Interfaces are skipped because they count as abstract; LoadFrom throws on a file it
            // cannot load, and CreateInstance throws on a type without a public parameterless
            // constructor.
            foreach (Type type in Assembly.LoadFrom(path).GetExportedTypes())
            {
                if (typeof(IClientPlugin).IsAssignableFrom(type) && !type.IsAbstract)
                    return (IClientPlugin)Activator.CreateInstance(type);
            }
            // When no such type is found, Main reports it and exits with 1.
            return null;
        }
    }
}
