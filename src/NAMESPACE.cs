/*
 * Declares an empty marker class in the instrument namespace, with no members.
 */
namespace RaltaLia.Instruments.LVSynchroscope
{
	public class NAMESPACE{}
}
