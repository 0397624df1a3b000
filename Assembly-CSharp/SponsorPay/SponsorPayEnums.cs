/*
 * Value sets for the SponsorPay integration: a log level, plus user profile attributes for
 * connection, education, ethnicity, gender, marital status and sexual orientation, with lowercase
 * members apart from the log levels.
 */
namespace SponsorPay
{
    /// <summary>
    /// Members run from Verbose through Fatal to Off, so their underlying values rise in that
    /// order.
    /// </summary>
    public enum SPLogLevel
    {
        Verbose,
        Debug,
        Info,
        Warn,
        Error,
        Fatal,
        Off
    }

    public enum SPUserConnection
    {
        wifi,
        three_g
    }

    public enum SPUserEducation
    {
        other,
        none,
        high_school,
        in_college,
        some_college,
        associates,
        bachelors,
        masters,
        doctorate
    }

    public enum SPUserEthnicity
    {
        asian,
        black,
        hispanic,
        indian,
        middle_eastern,
        native_american,
        pacific_islander,
        white,
        other
    }

    public enum SPUserGender
    {
        male,
        female,
        other
    }

    public enum SPUserMaritalStatus
    {
        single,
        relationship,
        married,
        divorced,
        engaged
    }

    public enum SPUserSexualOrientation
    {
        straight,
        bisexual,
        gay,
        unknown
    }
}
