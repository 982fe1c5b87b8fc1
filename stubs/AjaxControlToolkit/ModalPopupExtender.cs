// Stand-in for AjaxControlToolkit's ModalPopupExtender: the toolkit is not served here, so this
// keeps only the members the site uses. The popup panel is shown when the target control is
// clicked (without a postback) and hidden when the cancel control is clicked. After a postback
// that renders it again, it is shown when Show() was called, stays as it was before otherwise,
// and is hidden when the server set display:none on the panel.
using System;
using System.Web.UI;

namespace AjaxControlToolkit
{
    public class ModalPopupExtender : Control
    {
        private bool show;

        public string TargetControlID { get; set; }
        public string PopupControlID { get; set; }
        public string CancelControlID { get; set; }

        public void Show()
        {
            show = true;
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            string script = string.Format(
                "(function(){{var s=window.popupShown=window.popupShown||{{}},p=document.getElementById('{0}');" +
                "function set(v){{s['{0}']=v;p.style.display=v?'block':'none';return false;}}" +
                "function on(id,v){{var c=document.getElementById(id);if(c)c.onclick=function(){{return set(v);}};}}" +
                "set({3}||(s['{0}']===true&&p.style.display!='none'));on('{1}',true);on('{2}',false);}})();",
                ClientIdOf(PopupControlID), ClientIdOf(TargetControlID), ClientIdOf(CancelControlID), show ? "true" : "false");
            ScriptManager.RegisterStartupScript(this, typeof(ModalPopupExtender), ClientID, script, true);
        }

        private string ClientIdOf(string id)
        {
            Control control = string.IsNullOrEmpty(id) ? null : NamingContainer.FindControl(id);
            return control == null ? "" : control.ClientID;
        }
    }
}
