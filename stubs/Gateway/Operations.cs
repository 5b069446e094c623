// Stands in for the operator's Parlay X messaging gateway, the server every SDK manager calls.
// This file is its state and its operations: everything is computed from the requests and from
// the config (accounts, subscribers with balance and position, registrations, volume rate).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using org.csapi.www.schema.parlayx.common.v1_0;
using org.csapi.www.schema.parlayx.mm.v1_0;
using org.csapi.www.schema.parlayx.sms.v1_0;
using org.csapi.www.schema.parlayx.terminal_location.v1_0;
using MmStatus = org.csapi.www.schema.parlayx.mm.v1_0.DeliveryStatusType;
using SmsStatus = org.csapi.www.schema.parlayx.sms.v1_0.DeliveryStatusType;

namespace Gateway
{
	public partial class Gateway
	{
		class Subscriber { public decimal Balance; public float Latitude, Longitude; }

		class Registration
		{
			public string Id, Number, SmsUrl, LongSmsUrl, MmUrl;
			public List<SmsType> Sms = new List<SmsType>();
			public List<MessageRef> Messages = new List<MessageRef>();
		}

		class Reservation { public string User; public decimal Held; }

		string listenUrl = "http://127.0.0.1:8310/";
		decimal volumeRate;
		int counter;
		readonly Dictionary<string, string> accounts = new Dictionary<string, string>();
		readonly Dictionary<string, Subscriber> subscribers = new Dictionary<string, Subscriber>();
		readonly List<Registration> registrations = new List<Registration>();
		readonly Dictionary<string, string[][]> statuses = new Dictionary<string, string[][]>();
		readonly Dictionary<string, List<Part>> messages = new Dictionary<string, List<Part>>();
		readonly Dictionary<string, Reservation> reservations = new Dictionary<string, Reservation>();

		void Load(string path)
		{
			foreach (string line in File.ReadAllLines(path))
			{
				string[] f = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				if (f.Length == 0 || f[0].StartsWith("#")) continue;
				switch (f[0])
				{
					case "listen": listenUrl = f[1].EndsWith("/") ? f[1] : f[1] + "/"; break;
					case "volume-rate": volumeRate = decimal.Parse(f[1], CultureInfo.InvariantCulture); break;
					case "account": accounts[f[1]] = f[2]; break;
					case "subscriber":
						subscribers[f[1]] = new Subscriber { Balance = decimal.Parse(f[2], CultureInfo.InvariantCulture),
							Latitude = float.Parse(f[3], CultureInfo.InvariantCulture), Longitude = float.Parse(f[4], CultureInfo.InvariantCulture) };
						break;
					case "registration":
						Registration r = new Registration { Id = f[1], Number = f[2] };
						foreach (string url in f.Skip(3))
						{
							string value = url.Substring(url.IndexOf('=') + 1);
							if (url.StartsWith("sms=")) r.SmsUrl = value;
							if (url.StartsWith("longsms=")) r.LongSmsUrl = value;
							if (url.StartsWith("mm=")) r.MmUrl = value;
						}
						registrations.Add(r);
						break;
				}
			}
		}

		object Invoke(string port, string operation, object[] a)
		{
			lock (this)
			{
				switch (port + "#" + operation)
				{
					case "SendSmsPort#sendSms":
						return Send((EndUserIdentifier[])a[0], (string)a[1], (string)a[3], null, MessagePriority.Default, null);
					case "SendSmsExtensionPort#sendSms":
						return new SendResultType { requestIdentifier = Send((EndUserIdentifier[])a[0], (string)a[1], (string)a[3], null, MessagePriority.Default, null),
							count = SmsParts((string)a[3]) };
					case "SendSmsPort#sendSmsLogo":
						return Send((EndUserIdentifier[])a[0], (string)a[1], null, null, MessagePriority.Default, null);
					case "SendSmsPort#sendSmsRingTone":
						return Send((EndUserIdentifier[])a[0], (string)a[1], (string)a[3], null, MessagePriority.Default, null);
					case "SendSmsPort#getSmsDeliveryStatus":
						return Statuses((string)a[0]).Select(s => new SmsStatus { destinationAddress = User(s[0]),
							deliveryStatus = (org.csapi.www.schema.parlayx.sms.v1_0.DeliveryStatus)Enum.Parse(typeof(org.csapi.www.schema.parlayx.sms.v1_0.DeliveryStatus), s[1]) }).ToArray();
					case "SendMessagePort#getMessageDeliveryStatus":
						return Statuses((string)a[0]).Select(s => new MmStatus { destinationAddress = User(s[0]),
							deliveryStatus = (org.csapi.www.schema.parlayx.mm.v1_0.DeliveryStatus)Enum.Parse(typeof(org.csapi.www.schema.parlayx.mm.v1_0.DeliveryStatus), s[1]) }).ToArray();
					case "ReceiveSmsPort#getReceivedSms":
					{
						Registration r = Reg((string)a[0]);
						SmsType[] received = r.Sms.ToArray();
						r.Sms.Clear();
						return received;
					}
					case "ReceiveMessagePort#getReceivedMessages":
					{
						Registration r = Reg((string)a[0]);
						MessageRef[] received = r.Messages.Where(m => m.priority >= (MessagePriority)a[1]).ToArray();
						r.Messages.RemoveAll(received.Contains);
						return received;
					}
					case "AmountChargingPort#chargeAmount": Take(Sub(a[0]), (decimal)a[1]); return null;
					case "AmountChargingPort#refundAmount": Sub(a[0]).Balance += (decimal)a[1]; return null;
					case "VolumeChargingPort#chargeVolume": Take(Sub(a[0]), (long)a[1] * volumeRate); return null;
					case "VolumeChargingPort#refundVolume": Sub(a[0]).Balance += (long)a[1] * volumeRate; return null;
					case "VolumeChargingPort#getAmount":
					case "ReserveVolumeChargingPort#getAmount":
						Sub(a[0]);
						return (long)a[1] * volumeRate;
					case "ReserveAmountChargingPort#reserveAmount": return Reserve((EndUserIdentifier)a[0], (decimal)a[1]);
					case "ReserveVolumeChargingPort#reserveVolume": return Reserve((EndUserIdentifier)a[0], (long)a[1] * volumeRate);
					case "ReserveAmountChargingPort#reserveAdditionalAmount": Hold(Res(a[0]), (decimal)a[1]); return null;
					case "ReserveVolumeChargingPort#reserveAdditionalVolume": Hold(Res(a[0]), (long)a[1] * volumeRate); return null;
					case "ReserveAmountChargingPort#chargeReservation": ChargeReservation(Res(a[0]), (decimal)a[1]); return null;
					case "ReserveVolumeChargingPort#chargeReservation": ChargeReservation(Res(a[0]), (long)a[1] * volumeRate); return null;
					case "ReserveAmountChargingPort#releaseReservation":
					case "ReserveVolumeChargingPort#releaseReservation":
					{
						Reservation r = Res(a[0]);
						subscribers[r.User].Balance += r.Held;
						reservations.Remove((string)a[0]);
						return null;
					}
					case "MobileTerminalLocationPort#getLocation":
					{
						Subscriber s = Sub(a[0]);
						// In this stub, the position is the subscriber's fixed latitude and
						// longitude from the config, stamped with the current time. The accuracy
						// is the one the caller passed in and is returned unchanged. A real
						// gateway locates the terminal on the network and reports the position it
						// actually found.
						return new LocationInfo { latitude = s.Latitude, longitude = s.Longitude, accuracy = (LocationAccuracy)a[2], dateTime = DateTime.Now };
					}
				}
				throw new GatewayFault("ServiceException", "operation " + operation + " is not served at " + port);
			}
		}

		string SendMessage(EndUserIdentifier[] dest, string sender, string subject, MessagePriority priority, List<Part> parts, out int count)
		{
			lock (this)
			{
				count = BinaryParts(parts.Sum(p => p.Body.Length));
				return Send(dest, sender, null, subject, priority, parts);
			}
		}

		List<Part> GetMessage(string refId)
		{
			lock (this)
			{
				List<Part> parts;
				if (refId == null || !messages.TryGetValue(refId, out parts))
					throw new GatewayFault("UnknownMessageException", "no message with reference " + refId);
				return parts;
			}
		}

		// One send: a new request identifier, a delivery status per recipient, the message stored
		// and pushed for a recipient that is a registration's activation number, and the delivery
		// statuses pushed back when the sender is one. parts is null for the SMS port, text null
		// for a logo.
		string Send(EndUserIdentifier[] dest, string sender, string text, string subject, MessagePriority priority, List<Part> parts)
		{
			string id = "req-" + (++counter);
			List<string[]> status = new List<string[]>();
			List<Action> pushes = new List<Action>();
			foreach (EndUserIdentifier d in dest)
			{
				string address = d == null ? null : d.value;
				Registration r = registrations.FirstOrDefault(x => x.Number == address);
				// In this stub, each recipient's delivery status is fixed when the message is
				// sent, and it is only ever Delivered or DeliveryImpossible. A real Parlay X
				// gateway reports status as delivery goes on, so getSmsDeliveryStatus can also
				// return values such as MessageWaiting or DeliveryUncertain.
				status.Add(new[] { address, r != null || (address != null && subscribers.ContainsKey(address)) ? "Delivered" : "DeliveryImpossible" });
				if (r == null) continue;
				if (parts != null)
				{
					string refId = "msg-" + (++counter);
					MessageRef m = new MessageRef { messageRefIdentifier = refId, messageServiceActivationNumber = r.Number,
						senderAddress = User(sender), subject = subject, priority = priority };
					messages[refId] = parts;
					r.Messages.Add(m);
					if (r.MmUrl != null) pushes.Add(() => new Notifier { Url = r.MmUrl }.notifyMessageReception(r.Id, m));
				}
				else if (text != null)
				{
					r.Sms.Add(new SmsType { message = text, senderAddress = User(sender) });
					int total = SmsParts(text), size = text.All(c => c < 128) ? 153 : 67, reference = counter % 256;
					if (total > 1 && r.LongSmsUrl != null)
						for (int i = 0; i < total; i++)
						{
							string segment = text.Substring(i * size, Math.Min(size, text.Length - i * size));
							int seq = i + 1;
							pushes.Add(() => new Notifier { Url = r.LongSmsUrl }.notifyLongSmsReception(r.Id, r.Number, sender, segment, reference, total, seq));
						}
					else if (r.SmsUrl != null)
						pushes.Add(() => new Notifier { Url = r.SmsUrl }.notifySmsReception(r.Id, r.Number, User(sender), text));
				}
			}
			statuses[id] = status.ToArray();
			Registration from = registrations.FirstOrDefault(x => x.Number == sender);
			if (from != null && from.SmsUrl != null)
				foreach (string[] s in status)
					pushes.Add(() => new Notifier { Url = from.SmsUrl }.notifySmsReception(from.Id, from.Number, User(s[0]), "ID:" + id + " STAT:" + s[1]));
			if (pushes.Count > 0)
				new Thread(() => {
					foreach (Action push in pushes)
						try { push(); }
						catch (Exception e) { Console.WriteLine("  notification push failed: " + e.Message); }
				}) { IsBackground = true }.Start();
			Console.WriteLine("  " + id + ": " + string.Join(", ", status.Select(s => s[0] + " " + s[1])));
			return id;
		}

		// SMS parts a text takes: 160 characters in one SMS, 153 a segment (70 and 67 beyond ASCII).
		static int SmsParts(string text)
		{
			bool ascii = text.All(c => c < 128);
			int one = ascii ? 160 : 70, segment = ascii ? 153 : 67;
			return text.Length <= one ? 1 : (text.Length + segment - 1) / segment;
		}

		// SMS parts a binary payload takes: 140 bytes in one SMS, 134 a segment.
		static int BinaryParts(int bytes)
		{
			return bytes <= 140 ? 1 : (bytes + 133) / 134;
		}

		static EndUserIdentifier User(string address)
		{
			return new EndUserIdentifier { value = address };
		}

		string[][] Statuses(string requestId)
		{
			string[][] s;
			if (requestId == null || !statuses.TryGetValue(requestId, out s))
				throw new GatewayFault("UnknownRequestIdentifierException", "no request " + requestId);
			return s;
		}

		Registration Reg(string id)
		{
			Registration r = registrations.FirstOrDefault(x => x.Id == id);
			if (r == null) throw new GatewayFault("UnknownRegistrationIdentifierException", "no registration " + id);
			return r;
		}

		Subscriber Sub(object user)
		{
			Subscriber s;
			string address = user == null ? null : ((EndUserIdentifier)user).value;
			if (address == null || !subscribers.TryGetValue(address, out s))
				throw new GatewayFault("UnknownEndUserException", "unknown end user " + address);
			return s;
		}

		static void Take(Subscriber s, decimal amount)
		{
			if (s.Balance < amount) throw new GatewayFault("PolicyException", "balance " + s.Balance + " is less than " + amount);
			s.Balance -= amount;
			Console.WriteLine("  balance now " + s.Balance);
		}

		string Reserve(EndUserIdentifier user, decimal amount)
		{
			Take(Sub(user), amount);
			string id = "res-" + (++counter);
			reservations[id] = new Reservation { User = user.value, Held = amount };
			return id;
		}

		Reservation Res(object id)
		{
			Reservation r;
			if (id == null || !reservations.TryGetValue((string)id, out r))
				throw new GatewayFault("UnknownReservationException", "no reservation " + id);
			return r;
		}

		void Hold(Reservation r, decimal amount)
		{
			Take(subscribers[r.User], amount);
			r.Held += amount;
		}

		static void ChargeReservation(Reservation r, decimal amount)
		{
			if (amount > r.Held) throw new GatewayFault("PolicyException", "reservation holds " + r.Held + ", less than " + amount);
			r.Held -= amount;
		}
	}
}
