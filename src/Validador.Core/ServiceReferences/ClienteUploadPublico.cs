/*
 * Upload client built from base defaults, without ClienteUploadLVR's certificate setup.
 */
using Validador.Core.SvcUploadLivro;

namespace Validador.Core.ServiceReferences
{
    public class ClienteUploadPublico : UploadLivroClient
    {
        public ClienteUploadPublico()
            : base()
        { }
    }
}
