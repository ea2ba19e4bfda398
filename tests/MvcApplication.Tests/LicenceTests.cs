/*
 * Checks the licence parts on their own: the registration check, salted hashing, text encryption,
 * the licence document's round trip, install key format checks and identifier matching. No
 * TestSite is used; each test builds its objects directly.
 */
using System;
using System.Collections.Generic;
using MvcApplication.Helpers;
using Xunit;
using ZenvoRix.InstallKey.ClientSide;
using ZenvoRix.InstallKey.Common;

namespace MvcApplication.Tests
{
  public class LicenceTests
  {
    [Fact]
    public void RegisteredRefusesTheSettingsTheProgramHas()
    {
      // With the settings the program has, Registered is expected to throw ArgumentException.
      Assert.Throws<ArgumentException>(() => HtmlHelpers.Registered());
    }

    [Fact]
    public void HasherMatchesASaltedHashOfTheSameValueOnly()
    {
      Hasher hasher = new Hasher(EnumHashSize.SHA256);
      // Builds the stored form the matcher takes: the hash of value plus salt, followed by the
      // salt.
      string salted = hasher.ComputeHash("secret" + "salt") + "salt";

      Assert.True(hasher.IsHashWithSaltMatch("secret", salted));
      // The match is case sensitive.
      Assert.False(hasher.IsHashWithSaltMatch("Secret", salted));
      Assert.False(hasher.IsHashWithSaltMatch("", salted));
      // An empty stored hash throws rather than giving false.
      Assert.ThrowsAny<ArgumentException>(() => hasher.IsHashWithSaltMatch("", ""));
    }

    [Fact]
    public void CrypterReadsBackWhatItWrote()
    {
      Crypter crypter = new Crypter("password", "vector");
      // A long text plus one non-ASCII character checks both length and encoding.
      string text = new string('x', 5000) + "é";

      string secret = crypter.Encrypt(text);

      // The ciphertext must not show any run of the repeated plain text.
      Assert.DoesNotContain("xxx", secret);
      Assert.Equal(text, crypter.Decrypt(secret));
    }

    [Fact]
    public void SuretyReadsBackOnlyWithTheValidationCodeOfItsContent()
    {
      Surety surety = new Surety { InstallGuid = Guid.NewGuid(), Keyset = "keyset", ValidationStatus = EnumValidationStatus.OK };
      surety.InstallIdentifiers.Add(new InstallIdentifier(Constants.CttMachine, "host"));
      surety.IsTrial = true;
      surety.TrialExpires = new DateTime(2030, 1, 31);
      string xml = Surety.SerializeSurety(surety, "password");
      Surety other = new Surety { InstallGuid = Guid.NewGuid(), Keyset = "keyset" };
      // A second document is serialized only to get a validation code that belongs to other
      // content.
      Surety.SerializeSurety(other, "password");

      Surety read = Surety.DeserializeSurety(xml, "password");

      Assert.Equal(surety.InstallGuid, read.InstallGuid);
      Assert.Equal(EnumValidationStatus.OK, read.ValidationStatus);
      Assert.Equal(surety.InstallIdentifiers[0].HashedValue, read.InstallIdentifiers[0].HashedValue);
      Assert.True(read.IsTrial);
      Assert.Equal(new DateTime(2030, 1, 31), read.TrialExpires);
      // Swapping in another document's validation code makes the read fail with
      // TransferObjectException.
      Assert.Throws<TransferObjectException>(() => Surety.DeserializeSurety(xml.Replace(surety.ValidationCode, other.ValidationCode), "password"));
    }

    [Theory]
    [InlineData("ABCD-EFGH-IJKL")]
    [InlineData("ABCDE-FGH-IJKL-MNOP-QRST-UVWX-YZ01")]
    public void FactorKeyCodecRefusesAMalformedKey(string key)
    {
      // Factor built from a 28-character keyset.
      KeysetFactor factor = new KeysetFactor(new string('f', 28));

      // Keys with too few groups, or with groups of the wrong length, are refused with
      // InstallKeyFormatException.
      Assert.Throws<InstallKeyFormatException>(() => factor.ConvertFromInstallKey(key));
    }

    [Fact]
    public void ExactMatchNeedsTheSameIdentifiers()
    {
      InstallIdentifier a = new InstallIdentifier("Machine", "a"), b = new InstallIdentifier("Disk", "b"), c = new InstallIdentifier("Disk", "c");
      IClientIdentifierMatch match = new ExactClientIdentifierMatch();

      // The order of identifiers does not matter.
      Assert.True(match.IsMatch(new List<InstallIdentifier> { a, b }, new List<InstallIdentifier> { b, a }));
      // A subset is not an exact match.
      Assert.False(match.IsMatch(new List<InstallIdentifier> { a, b }, new List<InstallIdentifier> { a }));
      // The same count with a different identifier also fails.
      Assert.False(match.IsMatch(new List<InstallIdentifier> { a, b }, new List<InstallIdentifier> { a, c }));
    }

    [Fact]
    public void MinCountMatchNeedsAtLeastNOfTheIdentifiers()
    {
      InstallIdentifier a = new InstallIdentifier("Machine", "a"), b = new InstallIdentifier("Disk", "b"), c = new InstallIdentifier("Disk", "c");
      IClientIdentifierMatch match = new MinCountClientIdentifierMatch(2);

      // Two of the three identifiers, a and c, are shared, which meets the minimum of 2.
      Assert.True(match.IsMatch(new List<InstallIdentifier> { a, b, c }, new List<InstallIdentifier> { c, new InstallIdentifier("Disk", "d"), a }));
      // Only a is shared, one short of the minimum.
      Assert.False(match.IsMatch(new List<InstallIdentifier> { a, b, c }, new List<InstallIdentifier> { a, new InstallIdentifier("Disk", "d") }));
    }
  }
}
