/*
 * Holds a shared integer error code as a compile-time constant.
 */
namespace sg.protocol.error {

  public static class errorConstants {
    public const int kInvalidMessageFormat = 1001;
  }
}
