namespace Elronex.Database.Installer.Migration
{
    /// <summary>
    /// Data migration: Initialize reads the stored version, Execute applies the patches from that version on.
    /// </summary>
    public interface IMigration
    {
        void Initialize();

        void Execute();
    }
}
