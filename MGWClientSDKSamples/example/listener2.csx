// Registers MessageListener2Impl with a MessageManager2Impl for any registration on
// NotificationManager2's local SMS and MM listeners; each pushed notification shows its box.
// Run with Mono's csharp from the library's build folder (README, "Notification web application").
using hr.brarerix.mgw.client.message;
using hr.brarerix.mgw.client.message.notification;

NotificationManager2.getManager().StartLocalSmsListener("http://127.0.0.1:8311/SmsNotification");
NotificationManager2.getManager().StartLocalMmListener("http://127.0.0.1:8312/MmNotification");
new MessageManager2Impl("http://127.0.0.1:8310/", "samples", "samples-pw").registerMessageListener(MessageManager2.REG_ID_ANY, new MGWClientSDKSamples.MessageListener2Impl());
System.Console.WriteLine("Waiting for notifications on http://127.0.0.1:8311/SmsNotification and http://127.0.0.1:8312/MmNotification; Enter ends.");
System.Console.ReadLine();
