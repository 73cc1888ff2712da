/*
 * Process-wide static slots read directly by UCLogin.Login, which dereferences WebAccessor and
 * ImportantClass, so both must be set first.
 */
using Dratetra.Exam.Base;
using Wellazo.Exams.Dratetra.WebInterface;

namespace Dratetra.Exam.Encrypt
{
    public static class PersionVersionEncryptModuleEntry
    {
        public static WebAccessor WebAccessor { get; set; }
        public static ImportantClass ImportantClass { get; set; }
        public static bool IsActivation { get; set; }
    }
}
