namespace sybevan
{
    public partial class reportschmbenefited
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
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Li2;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A31;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A2002;
        protected global::System.Web.UI.WebControls.DropDownList ddlULB;
        protected global::System.Web.UI.WebControls.Label lblAllULB;
        protected global::System.Web.UI.WebControls.CheckBox chkAllULB;
        protected global::System.Web.UI.WebControls.Button btnShow;
        protected global::System.Web.UI.WebControls.LinkButton Linkdownload;
        protected global::System.Web.UI.WebControls.ImageButton btnExprotExcel;
        protected global::System.Web.UI.HtmlControls.HtmlTable tableReport;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden Hidden1;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden Hidden2;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden Hidden3;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden Hidden4;
    }
}
