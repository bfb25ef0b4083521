<%@ Control Language="C#" AutoEventWireup="true" CodeFile="surface_form.ascx.cs" Inherits="controls_surface_surface_form" %>
<%--{ModalSurfaceFormStart}--%>
<%--{SurfaceValSummaryTabs}--%>
<asp:Panel ID="pnlSurfaceForm" runat="server">
<%--{SurfaceForm}--%>
</asp:Panel>
<%--{Mediswitch}--%>
<%--{ModalSurfaceFormEnd}--%>
