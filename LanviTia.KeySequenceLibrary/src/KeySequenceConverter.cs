using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Input;

namespace LanviTia.KeySequenceLibrary;

public class KeySequenceConverter : TypeConverter
{
  private readonly KeyConverter _keyConverter;
  private readonly ModifierKeysConverter _modifierKeysConverter;

  public KeySequenceConverter()
  {
    _keyConverter = new KeyConverter();
    _modifierKeysConverter = new ModifierKeysConverter();
  }

  public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
  {
    return sourceType == typeof(string);
  }

  /// <summary>
  /// Text has the form "LeadKey+Key,Key,...": the part before the first comma needs a '+', or
  /// indexing firstStrings[1] throws.
  /// </summary>
  public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
  {
    var str = value as string;
    var keysStrings = str!.Split(',');
    var firstStrings = keysStrings[0].Split('+');
    // The key before the '+' is the lead key that starts the sequence.
    var mod = (Key)_keyConverter.ConvertFrom(firstStrings[0]);
    var comb = new List<Key>
    {
      (Key)_keyConverter.ConvertFrom(firstStrings[1])
    };
    // Every key after the first comma is added to the set of keys that may complete the sequence.
    for (var i = 1; i < keysStrings.Length; i++)
    {
      comb.Add((Key)_keyConverter.ConvertFrom(keysStrings[i]));
    }
    return new KeySequenceGesture(comb, mod);
  }
}
