/*
 * Predefined mission values, stored as braced GUID strings so they fit ITeam's string Mission
 * property.
 */
namespace Elronex.AlphaService.Telemetry
{
    public static class TeamMission
    {
        // Vordefinierte Werte
        public const string SearchAndRescue = "{00000000-0000-0000-0000-000000000001}"; /* Personenrettung */
        public const string FireFighting = "{00000000-0000-0000-0000-000000000002}"; /* Brandbekämpfung */
        public const string SafetyTeam = "{00000000-0000-0000-0000-000000000003}"; /* Sicherheitsteam */
        public const string ChemicalProtectionSuit = "{00000000-0000-0000-0000-000000000004}"; //Chemikalienschutzanzug
    }
}
