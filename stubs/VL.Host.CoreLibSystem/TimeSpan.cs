// Stand-in for the host's CoreLib TimeSpan operations (_CoreLibBasics_.System.TimeSpan): the host program is not
// available here. Called members only.
namespace _CoreLibBasics_.System.TimeSpan
{
    public static partial class _Operations_
    {
        public static global::System.TimeSpan CreateDefault() => default;
        public static void FromMilliseconds(double milliseconds, out global::System.TimeSpan result) => result = global::System.TimeSpan.FromMilliseconds(milliseconds);
        public static void FromSeconds(double seconds, out global::System.TimeSpan result) => result = global::System.TimeSpan.FromSeconds(seconds);
    }
}
