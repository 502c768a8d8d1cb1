namespace Nostromo.Code.Modules.UI.AbilobuffInfo.Abstractions
{
    public interface IAbilobuffInfo
    {
        /// <summary>
        /// ItemInfoInner calls this for ability links and for stat rows whose AbilityId is nonzero.
        /// </summary>
        void ShowAbilityInfo(long abilityId);
    }
}
