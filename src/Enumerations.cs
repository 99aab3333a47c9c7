/*
 * Declares two enumerations: VoltageMode with AC and DC, and FrequencyMode with one member.
 */
namespace RaltaLia.Instruments.LVSynchroscope
{
	#region Enumerations

	#region Current Test Type

	public enum VoltageMode
	{
		AC,
		DC
	}

	#endregion 

	#region System Mode

	public enum FrequencyMode
	{
		f
	}

	#endregion

	#endregion
}
