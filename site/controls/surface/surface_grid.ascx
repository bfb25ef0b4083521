<%@ Control Language="C#" AutoEventWireup="true" CodeFile="surface_grid.ascx.cs" Inherits="controls_surface_surface_grid" %>
<h2>{Heading}</h2>
<asp:LinkButton ID="btnNew" runat="server" CssClass="<%--{AddButton}--%>" Text="Add" />
<asp:LinkButton ID="btnBulkUpdate" runat="server" CssClass="<%--{BulkUpdateButton}--%>" Text="Bulk update" />
<%--{SurfaceGridColumnFilter}--%>
<%--{SurfaceGrid}--%>
<%--{SurfaceCompare}--%>
<%--{BulkUpdateFields}--%>
