// Stand-in for Duende IdentityServer, which needs a paid licence: it declares only the namespaces
// and the options class that this project's files name. It does no IdentityServer work.
namespace Duende.IdentityServer
{
}

namespace Duende.IdentityServer.Events
{
}

namespace Duende.IdentityServer.Configuration
{
    public class IdentityServerOptions
    {
    }
}
