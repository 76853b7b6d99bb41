/*
 * Numbers the request kinds: get, set, post, reply, subscribe, unsubscribe.
 */
namespace ELRONEX
{
  //Rest Enumerations
  public enum IOLinkRestType {
    GET             = 1,
    SET             = 2,
    POST            = 3,
    REPLY           = 4,
    SUBSCRIBE       = 5,
    UNSUBSCRIBE     = 6
  };
}
