namespace LorneVo { }
namespace LorneVo.Infrastructure.Events { }
