/*
 * Holds compile-time constants: two identifier strings and the default port, 3578.
 */
namespace ServerZeroCore
{
    public struct GeneralProperties
    {
        public const string ServerZeroGUI_ID = "f4511e68-5489-47c4-ba17-c520719d3150";

        public const string ServerZeroService_ID = "d2446d26-a181-41bb-a9cf-fc366c723d4f";

        public const int DefaultPort = 3578;
    }
}
