/*
 * Settings that report whether their input channel is a status channel or a meter channel.
 */
namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
	public interface ISelectableInputChannelType
	{
		InputChannelType ChannelType { get;}
	}
}
