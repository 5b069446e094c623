using System;
using System.Collections;
using System.Threading;
namespace hr.brarerix.mgw.client.message.notification
{
	/// <summary>
	/// Класa EventList имплементира код неопходан за синхронизацију нитова. 
	/// Класа наслеђује ArrayList.
	/// </summary>

	internal class EventList:ArrayList
	{
		/// <summary>
		/// Signalled while the list holds at least one item, so a consumer can block on WaitOne
		/// until there is work. Every add sets it, and every removal that empties the list resets
		/// it.
		/// </summary>
		public ManualResetEvent _nonEmpty = new ManualResetEvent(false);
		private EventList(IList i) : base(i) { }
		private String mutex = "";
		
		/// <summary>
		/// EventList()
		/// </summary>
		public EventList():base()
		{}


		/// <summary>
		/// Add(object value)
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public override int Add(object value)
		{
		  int ret = -1;
		  lock(mutex)
		  {
			  ret = base.Add(value);
				_nonEmpty.Set();
			}	
		return ret;
		}

		/// <summary>
		/// AddRange(ICollection c)
		/// </summary>
		/// <param name="c"></param>
		public override void AddRange(ICollection c)
		{
		lock(mutex)
		  {
				base.AddRange(c);
              
				// Adding an empty collection changes nothing, so the event is left as it was.
				if(this.Count > 0)
					_nonEmpty.Set();
			}
		}

		/// <summary>
		/// Remove(object obj)
		/// </summary>
		/// <param name="obj"></param>
		public override void Remove(object obj)
		{
			lock(mutex)
			{
				base.Remove(obj);

				// The event is reset only once the last item is gone. It stays set while any item
				// remains, so the waiting consumer keeps draining the list.
				if(this.Count <= 0)
					_nonEmpty.Reset();               
			}
		}

		/// <summary>
		/// RemoveAt(int index)
		/// </summary>
		/// <param name="index"></param>
		public override void RemoveAt(int index)
		{
			lock(mutex)
			{
			  base.RemoveAt(index);
				if(this.Count <= 0)
				_nonEmpty.Reset();
			}
		}
	
		/// <summary>
		/// RemoveRange(int index, int count)
		/// </summary>
		/// <param name="index"></param>
		/// <param name="count"></param>
		public override void RemoveRange(int index, int count)
		{
			lock(mutex)
			{
			base.RemoveRange(index,count);
			if(this.Count <= 0)
				_nonEmpty.Reset();
			}
		}
		
	}
	
}
