using System.Collections.Generic;
using System.Windows.Forms;

namespace ObnoRel
{
    /// <summary>
    /// A plug-in of the LPR client: the client shows its control and hands it an IClientMaster.
    /// </summary>
    public interface IClientPlugin
    {
        /// <summary>
        /// Name shown in the client's plug-in list.
        /// </summary>
        string DispName { get; }

        Control GetControl();

        /// <summary>
        /// Applies the client's current language to the plug-in's texts.
        /// </summary>
        void AdjustCulture();

        void Init(IClientMaster master);

        /// <summary>
        /// Ids of the data server events the client registers for this plug-in.
        /// </summary>
        List<int> RegisteredEvents { get; }
    }

    public delegate void SearchButtonClickHandler(object sender);

    /// <summary>
    /// What the LPR client offers its plug-ins.
    /// </summary>
    public interface IClientMaster
    {
        /// <summary>
        /// Raised when the user starts a journal search.
        /// </summary>
        event SearchButtonClickHandler OnSearchButtonClick;

        /// <summary>
        /// Connects and logs in again if the connection to the data server was lost.
        /// </summary>
        bool CheckConnection();

        /// <summary>
        /// The journal filter the user has entered.
        /// </summary>
        LicensePlateFilter GetFilter();

        DataServerClient GetClient();

        /// <summary>
        /// Shows these records in the client's journal grid.
        /// </summary>
        void Populate(LicensePlateCollection records);

        /// <summary>
        /// Lets the client apply its theme to a control or form of the plug-in.
        /// </summary>
        void SetUIControlForAutoTheming(Control control);
    }
}
