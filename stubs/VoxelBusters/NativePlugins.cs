// Stands in for VoxelBusters Native Plugins: CPopAttendance imports the namespace and calls nothing from it.
namespace VoxelBusters.NativePlugins { internal class Placeholder { } }
