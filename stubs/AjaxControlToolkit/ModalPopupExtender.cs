// Stand-in for AjaxControlToolkit's ModalPopupExtender (the toolkit is not served by NuGet here).
// Server side only: the popup panel is rendered hidden unless Show() was called during this request.
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    public class ModalPopupExtender : Control
    {
        bool shown;

        public string TargetControlID { get; set; }
        public string PopupControlID { get; set; }

        public void Show()
        {
            shown = true;
        }

        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            var popup = NamingContainer.FindControl(PopupControlID) as WebControl;
            if (popup != null)
                popup.Style["display"] = shown ? "block" : "none";
        }
    }
}
