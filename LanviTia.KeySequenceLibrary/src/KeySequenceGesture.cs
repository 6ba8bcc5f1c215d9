/*
 * Recognizes a two-step key sequence: a lead key arms the gesture, and the next key matches if it
 * is one of the combination keys. Matches keeps the armed flag across calls. Each arming starts a
 * cancellable delay task that disarms the gesture and raises TimeoutEvent if no second key arrives
 * within Timeout. Events report the lead-key press, the matched key and the timeout to listeners
 * such as KeySequenceBinding.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

namespace LanviTia.KeySequenceLibrary;

[TypeConverter(typeof(KeySequenceConverter))]
[ValueSerializer(typeof(KeyGestureValueSerializer))]
public class KeySequenceGesture : KeyGesture
{
  private readonly IList<Key> _comboKeys;
  private readonly Key        _customModifierKey;
  private          DateTime   _lastKeyPress;
  private          bool       _modifierKeyPressed;

  private CancellationTokenSource _timeoutTokenSource;
  private Task                    _timerTask;

  public KeySequenceGesture(IEnumerable<Key> combinationKeys, TimeSpan timeout = default)
      : this(combinationKeys, Key.None, timeout)
  { }

  public KeySequenceGesture(IEnumerable<Key> combinationKeys, Key modifierKey, TimeSpan timeout = default)
      : this(combinationKeys, modifierKey, string.Empty, timeout)
  { }

  public KeySequenceGesture(IEnumerable<Key> combinationKeys, Key modifierKey, string displayString,
                            TimeSpan timeout = default)
      : base(Key.None, ModifierKeys.None, displayString)
  {
    // A zero timeout, which includes an omitted argument, becomes one second.
    if (timeout == default)
      timeout = TimeSpan.FromSeconds(1);

    Timeout = timeout;
    _comboKeys = new List<Key>(combinationKeys);
    _customModifierKey = modifierKey;
    _timeoutTokenSource = new CancellationTokenSource();

    if (_comboKeys.Count == 0)
      throw new ArgumentException("At least one key must be specified.", nameof(_comboKeys));
  }

  public event EventHandler<Key> MatchedEvent;

  public event EventHandler<Key> ModifierPressedEvent;

  public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(1);

  private static bool IsDefinedKey(Key key)
  {
    return key >= Key.None && key <= Key.OemClear;
  }

  public event EventHandler TimeoutEvent;

  public override bool Matches(object targetElement, InputEventArgs inputEventArgs)
  {
    var keyEventArgs = inputEventArgs as KeyEventArgs;

    if (keyEventArgs == null)
      return false;

    if(Keyboard.FocusedElement is TextBox)
      return false;

    if (!IsDefinedKey(keyEventArgs.Key))
      return false;

    // While the gesture is disarmed, every key other than the lead key is ignored.
    if (!_modifierKeyPressed && _customModifierKey != keyEventArgs.Key)
      return false;

    if (_customModifierKey == keyEventArgs.Key)
    {
      // Pressing the lead key again while armed only restarts the timer and does not raise
      // ModifierPressedEvent a second time.
      if (_modifierKeyPressed)
      {
        _timeoutTokenSource?.Cancel();
        _timeoutTokenSource = new CancellationTokenSource();
        _timerTask = TimeoutTimerTask(_timeoutTokenSource.Token);
        return false;
      }

      _modifierKeyPressed = _customModifierKey == keyEventArgs.Key;

      _timeoutTokenSource = new CancellationTokenSource();
      _timerTask = TimeoutTimerTask(_timeoutTokenSource.Token);

      // Marking the event handled stops the lead key from reaching other handlers.
      inputEventArgs.Handled = true;
      ModifierPressedEvent?.Invoke(this, keyEventArgs.Key);
      return false;
    }

    // Any key outside the combination list ends the sequence. For example, with lead K and keys
    // A,B, pressing K then C disarms and matches nothing, while K then B matches with B.
    if (_modifierKeyPressed && !_comboKeys.Contains(keyEventArgs.Key))
    {
      _timeoutTokenSource?.Cancel();
      _modifierKeyPressed = false;
      return false;
    }

    MatchedEvent?.Invoke(this, keyEventArgs.Key);
    _timeoutTokenSource.Cancel();
    _modifierKeyPressed = false;
    return true;
  }

  private async Task TimeoutTimerTask(CancellationToken ct)
  {
    // A cancelled token makes Task.Delay throw, so the code below runs only when the full delay
    // elapses.
    await Task.Delay(Timeout, ct);

    if (_modifierKeyPressed)
    {
      _modifierKeyPressed = false;
      if (!ct.IsCancellationRequested)
        TimeoutEvent?.Invoke(this, EventArgs.Empty);
    }
  }
}
