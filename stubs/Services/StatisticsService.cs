// Stands in for the game's statistics upload: nothing is sent.
namespace EVL.Services
{
    public class StatisticsService
    {
    }
}
