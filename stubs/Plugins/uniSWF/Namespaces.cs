// Stand-in for the uniSWF namespaces that the game imports but uses nothing from (pumpkin.swf, geom, utils, tweens,
// motionPaths, filters): a namespace exists for `using` only if it holds a type.
namespace pumpkin.swf { internal class Unused {} }
namespace pumpkin.geom { internal class Unused {} }
namespace pumpkin.utils { internal class Unused {} }
namespace pumpkin.tweens { internal class Unused {} }
namespace pumpkin.motionPaths { internal class Unused {} }
namespace pumpkin.filters { internal class Unused {} }
