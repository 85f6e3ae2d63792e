namespace Welletec.Pilot.BimIds
{
	/// <summary>
	/// Варианты значений сравниваемой величины
	/// </summary>
	public class BimIdsRange : IBimIdsValue
	{
		public enum RangeType { Inclusive, Exclusive}

		/// <summary>
		/// Each bound is an exact value; MinType and MaxType say whether that bound itself is
		/// included.
		/// </summary>
		public BimIdsExact MinValue { get; set; }
		public RangeType MinType { get; set; }
		public BimIdsExact MaxValue { get; set; }
		public RangeType MaxType { get; set; }
	}

	/// <summary>
	/// Варианты значений сравниваемой величины
	/// </summary>
	public class BimIdsExact : IBimIdsSingeValue
	{
		public object Value { get; set; }
	}

	/// <summary>
	/// Варианты значений сравниваемой величины
	/// </summary>
	public class BimIdsPattern : IBimIdsSingeValue
	{
		public object Value { get; set; }
	}
}
