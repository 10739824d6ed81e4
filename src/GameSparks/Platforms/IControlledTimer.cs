/*
 * Extends IGameSparksTimer with Update, which takes a tick count.
 */
namespace GameSparks.Platforms
{
public interface IControlledTimer : IGameSparksTimer {


void Update(long ticks);
}
}
