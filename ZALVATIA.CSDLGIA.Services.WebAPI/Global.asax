<%@ Application Inherits="ZALVATIA.CSDLGIA.Services.WebAPI.WebApiApplication" Language="C#" %>
