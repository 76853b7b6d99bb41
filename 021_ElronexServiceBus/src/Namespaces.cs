// Namespaces that files here import but that hold no types; declared so the usings resolve.
namespace Elronex.ServiceBus.Interfaces { }
namespace Elronex.ServiceBus.Interface { }
namespace Elronex.Library.Injection { }
namespace Elronex.Library.Services { }
