<%@ Control Language="C#" AutoEventWireup="true" CodeFile="surface.ascx.cs" Inherits="controls_surface_surface" %>
<h2>{Heading}</h2>
<asp:Panel ID="pnl{SurfaceName}" runat="server">
<asp:LinkButton ID="btnNew" runat="server" CssClass="<%--{AddButton}--%>" Text="Add" />
<asp:LinkButton ID="btnBulkUpdate" runat="server" CssClass="<%--{BulkUpdateButton}--%>" Text="Bulk update" />
<%--{SurfaceGridColumnFilter}--%>
<%--{SurfaceGrid}--%>
<%--{SurfaceCompare}--%>
<%--{ModalSurfaceFormStart}--%>
<%--{SurfaceValSummaryTabs}--%>
<%--{SurfaceForm}--%>
<%--{ModalSurfaceFormEnd}--%>
<%--{ModalSurfaceViewStart}--%>
<%--{SurfaceView}--%>
<%--{ModalSurfaceViewEnd}--%>
<%--{BulkUpdateFields}--%>
<%--{Mediswitch}--%>
</asp:Panel>
