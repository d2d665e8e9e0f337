using System.Web.UI;

namespace C1.Web.iPhone.C1NavigationList
{
    /// <summary>
    /// Represents the form of C1NavigationList creation using:
    /// - simple list using <UL> and <LI> tags;
    /// - list with rounded corners.
    /// </summary>
    public enum C1NavigationListType
    {
        /// <summary>
        /// No rounded corners.
        /// </summary>
        SimpleList = 0,

        /// <summary>
        /// Rounded corners.
        /// </summary>
        RoundedCornersList = 1
    }

    /// <summary>
    /// Represents the type of the text box. The height of a text box depends on 
    /// the type of the text box.
    /// </summary>
    public enum TextBoxMode
    {
        /// <summary>
        /// The text box is for a single line. 
        /// The height of the text box is set to default value, 44px.
        /// </summary>
        SingleLine = 0,

        /// <summary>
        /// The text box for a multi-line. It is useful primarily for text boxes 
        /// that provide note-taking functionality.
        /// The height of the text box is set to 92px.
        /// </summary>
        MultiLine = 1,

        /// <summary>
        /// The text box for a password. The entered - text value of this field 
        /// is hidden.
        /// The height of the text box is set to default value, 44px.
        /// </summary>
        Password = 2,

        /// <summary>
        /// The text box for a telephone number. It takes advantage 
        /// of the keyboard corresponding to a telephone number. 
        /// The height of the text box is set to default value, 44px.
        /// </summary>
        Telephone = 3,

        /// <summary>
        /// The text box for an address of an internet site (URL). It takes advantage of the keyboard designed to enter an URL. 
        /// The height of the text box is set to default value, 44px.
        /// </summary>
        Url = 4,

        /// <summary>
        /// The text box for an electronic mail address. It takes advantage 
        /// of the keyboard designed to enter a mail address. 
        /// The height of the text box is set to default value, 44px.
        /// </summary>
        Email = 5,

        /// <summary>
        /// The text box for a number. 
        /// The height of the text box is set to default value, 44px.
        /// </summary>
        Number = 6,

        /// <summary>
        /// The text box for a search. 
        /// The height of the text box is set to default value, 44px.
        /// </summary>
        Search = 7
    }

    /// <summary>
    /// All the events of C1NavigationListBase is grouped into single delegate.
    /// </summary>
    public delegate void C1NavigationListBaseEventHandler(object sender, C1NavigationListBaseEventArgs e);

    /// <summary>
    /// Represents an owner of a navigation list item collection.
    /// </summary>
    public interface IC1NavigationListItemCollectionOwner {
        /// <summary>
        /// The items held directly by this owner.
        /// </summary>
        C1NavigationListItemCollection Items
        {
            get;
        }

        /// <summary>
        /// The next owner up. This is how nested lists walk back toward the root.
        /// </summary>
        IC1NavigationListItemCollectionOwner Owner
        {
            get;
        }

        /// <summary>
        /// The sub list that displays this owner's items.
        /// </summary>
        SubList SubList
        {
            get;
        }

        /// <summary>
        /// Identifies this owner's position among nested owners.
        /// </summary>
        string Path
        {
            get;
        }

        /// <summary>
        /// The path of the enclosing item, one level above Path.
        /// </summary>
        string UpperItemPath
        {
            get;
        }

    }

    /// <summary>
    /// Specifies the position of an image.
    /// </summary>
    public enum ImagePosition {
        /// <summary>
        /// Determines automatically according to AlphabetView: Right if AlphabetView is Left, otherwise Left
        /// </summary>
        Auto = -1,
        /// <summary>
        /// Left.
        /// </summary>
        Left = 0,
        /// <summary>
        /// Right.
        /// </summary>
        Right = 1

    }

    /// <summary>
    /// Specifies the visibility of a detail image.
    /// </summary>
    public enum DetailImageVisibility {
        /// <summary>
        /// Determined automatically.
        /// </summary>
        Auto = 0,

        /// <summary>
        /// Visible.
        /// </summary>
        Visible = 1,

        /// <summary>
        /// Hidden.
        /// </summary>
        Hidden = 2
    }
}
