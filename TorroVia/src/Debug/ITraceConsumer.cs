/*
 * Three settable text prompts, named for sending, receiving and neutral trace output.
 */
namespace TorroVia.Debug
{
	public interface ITraceConsumer
	{
		string SendPrompt
		{
			get;
			set;
		}

		string ReceivePrompt
		{
			get;
			set;
		}

		string NeutralPrompt
		{
			get;
			set;
		}
	}
}
