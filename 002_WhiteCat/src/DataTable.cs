/*
 * Namespaces the player states and reward modes name in their usings; nothing is left in them.
 */
namespace DataTable
{
}

namespace AssetPipeline
{
}
