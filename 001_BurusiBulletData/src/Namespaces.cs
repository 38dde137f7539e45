// Namespaces the game's files import but take nothing from; they exist so the using lines compile.
namespace BP2UI { internal class Placeholder { } }
namespace ZWCryption { internal class Placeholder { } }
namespace Components { internal class Placeholder { } }
namespace Localization2 { internal class Placeholder { } }
namespace HighStreetProject { internal class Placeholder { } }
namespace UNM { internal class Placeholder { } }
namespace LsdInGame { internal class Placeholder { } }
namespace SolteZo.Effect { internal class Placeholder { } }
