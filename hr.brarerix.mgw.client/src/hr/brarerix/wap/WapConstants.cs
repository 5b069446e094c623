namespace hr.brarerix.wap
{
	/// <summary> WSP constants.
	/// </summary>
	public class WapConstants
	{
		private WapConstants()
		{
		}

		/// <summary> PDU type of a WSP Push PDU.
		/// </summary>
		public const int PDU_TYPE_PUSH = 0x06;
	}
}
