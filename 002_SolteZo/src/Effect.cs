// SolteZo.Effect: imported by CNotice, holds no type the code uses.
namespace SolteZo.Effect { }
