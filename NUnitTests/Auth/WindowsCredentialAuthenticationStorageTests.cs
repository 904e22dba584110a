/*
 * Unit-tests the credential-backed authentication storage against a mocked credential manager,
 * checking that loading a status when no user credentials exist yields null.
 */
using PrideZa.License.Auth;
using PrideZa.Common.Tools;
using Licensing;
using NUnit.Framework;
using Moq;

namespace PrideZa.License.NUnitTests.Auth
{
    [TestFixture]
    public class WindowsCredentialAuthenticationStorageTests
    {
        private Mock<IWindowsCredentialManager>? _windowsCredentialManagerMock;
        private WindowsCredentialAuthenticationStorage? _sut;

        /// <summary>
        /// A fresh mock and storage are built before each test, so setups from one test never carry
        /// into another.
        /// </summary>
        [SetUp]
        public void SetUp()
        {
            _windowsCredentialManagerMock = new Mock<IWindowsCredentialManager>();
            _sut = new WindowsCredentialAuthenticationStorage(_windowsCredentialManagerMock!.Object);
        }

        [Test]
        public void LoadAuthenticatedUserStatus_SessionOfNonStoring_ReturnsNull()
        {
            // Arrange
            _windowsCredentialManagerMock!
                .Setup(s => s.Load(WindowsCredentialAuthenticationStorage.NonStoringUserAccountTargetName))
                .Returns((WindowsCredentialManagerUserCredentials)null!);

            // Both the session and stored targets return null. The previous-location target is
            // private and left unconfigured, so the loose mock also answers null there and no
            // migration runs.
            _windowsCredentialManagerMock
                .Setup(s => s.Load(WindowsCredentialAuthenticationStorage.StoringUserAccountTargetName))
                .Returns((WindowsCredentialManagerUserCredentials)null!);

            // Act
            var result = _sut!.LoadAuthenticatedUserStatus();

            // Assert
            Assert.IsNull(result);
        }
    }
}
