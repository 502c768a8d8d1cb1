/*
 * A stat's title and value, an improvement value, an ability id and a list of ints for improvement
 * pictures that starts empty.
 */
using System.Collections.Generic;

namespace Nostromo.Code.Common.Data.Item
{
    public class ItemStat
    {
        public string Title { get; set; }
        public string Value { get; set; }
        public List<int> ImprovementPicturesListing { get; set; } = new List<int>();
        public string ImprovementValue { get; set; }
        public long AbilityId { get; set; }
    }
}
