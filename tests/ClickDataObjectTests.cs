/*
 * Checks that a plain BaseClickDataObject returns null, not an empty sequence, for its
 * property-group names.
 */
using MixpanelAdvanced.ClickDataObject;
using Xunit;

namespace MixpanelAdvanced.Tests
{
    public class ClickDataObjectTests
    {
        [Fact]
        public void NamesNoPropertyGroups()
        {
            Assert.Null(new BaseClickDataObject().GetEventPropertyGroupNames());
        }
    }
}
