/*
 * A marker interface: an ITcpClient that adds no members of its own.
 */
namespace Elronex.Library {
  public interface ITcpClientWrapper : ITcpClient {
  }
}
