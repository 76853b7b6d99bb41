/*
 * Builds a new M1 or SLS tag writer handler on every call, so callers never share handler state.
 */
namespace Elronex.AlphaService.Addin.SLS
{
    public class TagWriterHandlerFactory : ITagWriterHandlerFactory
    {
        public ITagWriterHandler CreateM1()
        {            
            return new TagWriterHandlerM1();
        }

        public ITagWriterHandler CreateSLS()
        {
            return new TagWriterHandlerSLS();
        }
    }
}
