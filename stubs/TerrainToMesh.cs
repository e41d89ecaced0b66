// Stand-in for the VacuumShaders.TerrainToMesh asset: enemy_attacking_1 names the namespace in a
// using line and calls nothing of it.
namespace VacuumShaders.TerrainToMesh
{
}
