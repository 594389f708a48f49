/// <summary>
/// A guild member's job. Member is the guild screen's name for the job that may dissolve
/// the guild, the chairman.
/// </summary>
public enum SociatyMemberJob
{
    Chairman = 1,
    Vice_Chairman = 2,
    Eliter = 3,
    Members = 4,
    Normal = 5,
    Member = Chairman
}
