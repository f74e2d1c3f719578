// The namespace that MenuMissionTTX and MenuPlanetSelection import; nothing is used from it.
namespace DialogsQuests
{
}
