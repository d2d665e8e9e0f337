namespace C1.Web.iPhone
{
    using System.IO;
    using System.Web.UI;

    /// <summary>
    /// Supports saving and loading of a control layout.
    /// </summary>
    public interface IC1Serializable
    {
        void SaveLayout(string filename);
        void SaveLayout(Stream stream);
        void LoadLayout(string filename);
        void LoadLayout(Stream stream);
        /// <summary>
        /// layoutTypes may combine several LayoutType flags, so only the chosen property groups are
        /// loaded.
        /// </summary>
        void LoadLayout(string filename, LayoutType layoutTypes);
        void LoadLayout(Stream stream, LayoutType layoutTypes);
    }

    /// <summary>
    /// Supports visual styles of a control.
    /// </summary>
    public interface IC1ThemeSupport
    {
        string[] EmbeddedVisualStyles
        {
            get;
        }

        bool UseEmbeddedVisualStyles
        {
            get;
            set;
        }

        string VisualStyle
        {
            get;
            set;
        }

        string VisualStylePath
        {
            get;
            set;
        }

        /// <summary>
        /// The format string used to build embedded style resource names.
        /// </summary>
        string ResourceNameFormatInternal
        {
            get;
        }

        void RegisterRunTimeStyleSheets();

        void RenderDesignTimeStyleSheets(HtmlTextWriter writer);

        void OnVisualStyleChanged();
    }

    /// <summary>
    /// Represents an object that can be empty for JSON serialization.
    /// </summary>
    public interface IJsonEmptiable
    {
        /// <summary>
        /// Lets the JSON serializer tell an object with no data apart from one that has data.
        /// </summary>
        bool IsEmpty
        {
            get;
        }
    }

    /// <summary>
    /// Represents an object that renders its JSON data field.
    /// </summary>
    public interface IJsonSerializable
    {
        string DataFieldClientId
        {
            get;
        }

        /// <summary>
        /// Writes the field whose client ID is DataFieldClientId.
        /// </summary>
        void RenderJsonDataField(HtmlTextWriter writer);
    }

    /// <summary>
    /// Represents the master control of a web application.
    /// </summary>
    public interface IWebApplicationMasterControl : IUrlResolutionService
    {
        string HomeScreenImageUrl
        {
            get;
            set;
        }

        string StartupImageUrl
        {
            get;
            set;
        }

        bool FullScreenCapable
        {
            get;
            set;
        }

        StatusBarStyle StatusBarStyle
        {
            get;
            set;
        }
    }
}
