<%@ Control Language="C#" AutoEventWireup="true" CodeFile="composite.ascx.cs" Inherits="controls_composite_composite" %>
<h2><%--{Heading}--%></h2>
<ul class="nav nav-tabs" role="tablist">
<%--{TabList}--%>
</ul>
<div class="tab-content">
<%--{TabContent}--%>
</div>
