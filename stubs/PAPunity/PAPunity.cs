// Stand-in for the PAPunity plugin: RGPermissionPlugin imports the namespace and uses nothing from it.
namespace PAPunity
{
}
