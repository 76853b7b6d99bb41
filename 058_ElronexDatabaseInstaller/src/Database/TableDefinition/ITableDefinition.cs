/*
 * Contract for a type that supplies one Table definition on request.
 */
namespace Elronex.Database.Installer.Database.TableDefinition
{
    public interface ITableDefinition
    {
        Table GetDefinition();
    }
}
