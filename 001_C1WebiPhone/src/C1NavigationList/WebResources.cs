using System.Web.UI;

// The navigation list's embedded client script, visual style and images (blank placeholders).
[assembly: WebResource("C1.Web.iPhone.C1NavigationList.Resources.C1NavigationListClient.js", "text/javascript")]
[assembly: WebResource("C1.Web.iPhone.C1NavigationList.Resources.detail_arrow.png", "image/png")]
[assembly: WebResource("C1.Web.iPhone.C1NavigationList.Resources.detail_arrow_active.png", "image/png")]
[assembly: WebResource("C1.Web.iPhone.C1NavigationList.Resources.detail_spinner.png", "image/png")]
[assembly: WebResource("C1.Web.iPhone.C1NavigationList.VisualStyles.IPhone.styles.css", "text/css")]
