using System;

namespace App.Models
{
  /// <summary>
  /// Converts between identifiers and install keys.
  /// </summary>
  internal interface IGuidCodec
  {
    string ToCode(Guid guid);

    Guid FromCode(string code);
  }

  /// <summary>
  /// An object that carries a validation code over its content, for the keyset it belongs to.
  /// </summary>
  internal interface IValidationCodeHolder
  {
    string ValidationCode { get; set; }

    string Keyset { get; }
  }
}
