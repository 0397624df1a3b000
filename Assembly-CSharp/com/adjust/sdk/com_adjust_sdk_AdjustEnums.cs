/*
 * Defines the Adjust environment, where Sandbox is 0 and the default, and log levels from Verbose
 * at 1 to Suppress at 7.
 */
namespace com.adjust.sdk {
    public enum AdjustEnvironment {
        Sandbox,
        Production
    }

    public enum AdjustLogLevel {
        Verbose = 1,
        Debug,
        Info,
        Warn,
        Error,
        Assert,
        Suppress
    }
}
