// Stands in for the Vungle video ad SDK: the game only resolves it, and it offers no video.
namespace EVL.Services
{
    public class VungleService
    {
    }
}
