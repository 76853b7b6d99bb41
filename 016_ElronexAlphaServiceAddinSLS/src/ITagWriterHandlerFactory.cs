/*
 * Supplies either an SLS or an M1 handler for a tag writer connection.
 */
namespace Elronex.AlphaService.Addin.SLS
{
	public interface ITagWriterHandlerFactory
	{
		ITagWriterHandler CreateSLS();
		ITagWriterHandler CreateM1();
	}
}
