namespace sybevan
{
    public partial class pathashreeschemebenefited
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.ScriptManager ScriptManager_1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Span1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Span2;
        protected global::System.Web.UI.WebControls.Label lblUser;
        protected global::System.Web.UI.WebControls.LinkButton linkLogout;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A17;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A38;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A39;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A48;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl dd91;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Li4;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A1200;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A2002;
        protected global::System.Web.UI.UpdatePanel UpdatePanel4;
        protected global::System.Web.UI.WebControls.DropDownList ddlULB;
        protected global::System.Web.UI.WebControls.DropDownList ddlWard;
        protected global::System.Web.UI.WebControls.DropDownList ddlRoad;
        protected global::System.Web.UI.WebControls.TextBox txtagncy_nm;
        protected global::System.Web.UI.WebControls.TextBox txtexecrdlngth;
        protected global::System.Web.UI.WebControls.TextBox txtHHbenefited;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator1;
        protected global::System.Web.UI.WebControls.TextBox txtPopbenefited;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator3;
        protected global::System.Web.UI.WebControls.TextBox txtAreabenefited;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator2;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden Hidden1;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden Hidden2;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden Hidden3;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden Hidden4;
        protected global::System.Web.UI.WebControls.Button btnSave;
    }
}
