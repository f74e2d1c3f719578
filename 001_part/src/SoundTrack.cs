/// <summary>
/// Sounds the SoundManager channels play; the name is the name of the sound's object under
/// its channel.
/// </summary>
public enum SoundTrack
{
    BackgroundMainMenu,
    BackgroundMission,
    Menu_Congratulations,
    Menu_SkillsImproved,
    GameState_Win,
    GameState_Lose,
    Base_UnderAttack,
    Base_UnderOtherAttack,
    Base_TakingHeavyDamage,
    Base_Under50,
    Base_Under25,
    Base_Under10,
    gate_attacked,
    gate_demolition,
    gate_restore
}
