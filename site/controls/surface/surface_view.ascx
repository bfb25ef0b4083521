<%@ Control Language="C#" AutoEventWireup="true" CodeFile="surface_view.ascx.cs" Inherits="controls_surface_surface_view" %>
<%--{ModalSurfaceViewStart}--%>
<asp:Panel ID="pnlSurfaceView" runat="server">
<%--{SurfaceView}--%>
</asp:Panel>
<%--{Mediswitch}--%>
<%--{ModalSurfaceViewEnd}--%>
