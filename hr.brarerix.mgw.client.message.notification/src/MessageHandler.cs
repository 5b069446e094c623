using System;
using System.Threading;

namespace hr.brarerix.mgw.client.message.notification
{
	/// <summary>
	/// Класа MessageHandler имплементира код неопходан за обраду операције NotifyMessageReception (обрада долазећих, пуших порука)
	/// MessageHandler ствара уникатни нит, у коме Message позива другу процедуру MessageListener-a, са циљем да се не блокира рад ParlayX сервиса.
	/// </summary>
	internal class MessageHandler
	{
		public EventList _list;
		Thread _thread;
		static MessageHandler _instance;

		/// <summary>
		/// MessageHandler()
		/// </summary>
		MessageHandler()
		{
			_list = new EventList();
			_thread = new Thread(new ThreadStart(WorkerMethod));
			// Background, so this endless loop does not keep the process alive at shutdown.
			_thread.IsBackground = true;
			_thread.Name = "MessageHandler";
			_thread.ApartmentState=ApartmentState.MTA;
			_thread.Start();
		}

		/// <summary>
		/// GetInstance()
		/// </summary>
		/// <returns></returns>
		public static MessageHandler GetInstance()
		{
			// Creating the instance starts the worker, which then waits for the first message
			// added to _list.
			if(_instance == null)
				_instance = new MessageHandler();
			return _instance;
		}

		/// <summary>
		/// WorkerMethod()
		/// </summary>
		private void WorkerMethod()
		{
		  // Takes the oldest message and hands it to a thread of its own, so a slow listener does
		  // not hold up the queue, then removes it. Removing the last item resets the event, and
		  // WaitOne blocks again.
		  while(true)
		  {
              if (_list._nonEmpty.WaitOne())
              {
                  try
                  {
                      Message message = (Message)_list[0];
                      Thread t = new Thread(new ThreadStart(message.StartHandling));
                      t.Start();
                      _list.Remove(message);
                  }
                  catch (Exception)
                  {
                  } 
              }
              
		  }
		}

		
	}
}
