using System;
using LorneNex;
using LorneNex.Exceptions;
using Xunit;

namespace MellaRix.Tests.Libraries
{
    /// <summary>
    /// LorneNex's own rules, which run without the native library.
    /// </summary>
    public class LorneNexRulesTests
    {
        [Fact]
        public void NonSuccessStatusThrowsDtkExceptionWithItsCode()
        {
            DtkErrorStatus.dtkNoError.Check();
            Dtk_Exception e = Assert.Throws<Dtk_Exception>(() => DtkErrorStatus.dtkErrorNullPointer.Check());
            Assert.Equal((int)DtkErrorStatus.dtkErrorNullPointer, e.ErrorCode);
            Assert.Equal("dtkErrorNullPointer", e.Message);
            // Positive codes (warnings, user break) are not success either.
            e = Assert.Throws<Dtk_Exception>(() => DtkErrorStatus.dtkErrorUserBreak.Check());
            Assert.Equal(1, e.ErrorCode);
        }

        [Fact]
        public void TabRefusesUnsupportedElementType()
        {
            Exception e = Assert.ThrowsAny<Exception>(() => new Dtk_Tab<IDtk_Body>());
            Assert.Equal("Class IDtk_Body is not supported for generic class Dtk_Tab`1", e.Message);
        }

        [Fact]
        public void CoordinateIndexIsCheckedBeforeNativeCall()
        {
            // A non-zero handle passes CheckClass; index 3 must be refused before the native call.
            var point = new Dtk_Pnt(new IntPtr(1));
            GC.SuppressFinalize(point);
            Assert.Throws<ApiInvalidValueException>(() => point.GetCoord(3));
            Assert.Throws<ApiNullpointerException>(() => new Dtk_Component(IntPtr.Zero).GetNumChildren());
        }
    }
}
