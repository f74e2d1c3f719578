/// <summary>
/// The menu that opened the credits.
/// </summary>
public enum CreditsPreceeder
{
    MenuCongratulations
}
