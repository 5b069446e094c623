<%@ WebService Language="C#" Class="hr.brarerix.mgw.client.message.notification.NotificationExtensionBinding" %>
