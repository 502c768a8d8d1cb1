/*
 * Displays three money amounts given as coins, premiums and teeth.
 */
namespace Nostromo.Code.Common.Interfaces.UI
{
    public interface IGeneralMoneyView
    {
        void UpdateFromValues(int coins, int premiums, int teeth);
    }
}
