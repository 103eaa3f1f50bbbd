/*
 * Checks that AppLicClr.Instance reports neither the program's id nor a freshly generated feature
 * id as licensed, and that its feature list is an empty collection rather than null.
 */
using System;
using DE.Velmerix.Libs.AppLic;
using Xunit;

namespace DE.Velmerix.Libs.AppLic.Tests
{
    public class AppLicClrTests
    {
        // LorvaToForm.Guid, the program's application id.
        private static readonly Guid ProgramId = new Guid("C95CC13A-C0F3-4A87-8D62-4E6981CC73D7");

        [Fact]
        public void ProgramIsNotLicensed()
        {
            Assert.False(AppLicClr.Instance.IsLicensed(ProgramId));
        }

        [Fact]
        public void NoFeatureIsLicensedAndTheFeatureListIsEmpty()
        {
            Assert.False(AppLicClr.Instance.IsFeatureLicensed(Guid.NewGuid()));
            Assert.NotNull(AppLicClr.Instance.Features);
            Assert.Empty(AppLicClr.Instance.Features);
        }
    }
}
