/*
 * Connects a KeySequenceGesture to WPF's input binding. Assigning Gesture subscribes to the
 * gesture's three events. A lead-key press runs ModifierKeyPressedCommand with that key, an
 * expired sequence runs OnTimeoutCommand, and a completed match stores the final key in
 * CommandParameter for the bound Command.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace LanviTia.KeySequenceLibrary;

public class KeySequenceBinding : InputBinding
{
  public static readonly DependencyProperty ModifierKeyPressedCommandProperty = DependencyProperty.Register(
    "ModifierKeyPressedCommand", typeof(ICommand), typeof(KeySequenceBinding),
    new UIPropertyMetadata(null));

  public static readonly DependencyProperty OnTimeoutCommandProperty = DependencyProperty.Register(
    "OnTimeoutCommand", typeof(ICommand), typeof(KeySequenceBinding),
    new UIPropertyMetadata(null));

  public override InputGesture Gesture
  {
    get => base.Gesture as KeySequenceGesture;
    set
    {
      // Only a KeySequenceGesture can be assigned, because the handlers below depend on its
      // events; any other gesture, including null, throws.
      if (value is not KeySequenceGesture kg)
        throw new ArgumentException();

      kg.MatchedEvent += KgMatchedEventHandler;
      kg.ModifierPressedEvent += KgModifierPressedEventHandler;
      kg.TimeoutEvent += KgOnTimeoutEventHandler;
      base.Gesture = kg;
    }
  }

  public ICommand ModifierKeyPressedCommand
  {
    get => (ICommand)GetValue(ModifierKeyPressedCommandProperty);
    set => SetValue(ModifierKeyPressedCommandProperty, value);
  }

  public ICommand OnTimeoutCommand
  {
    get => (ICommand)GetValue(OnTimeoutCommandProperty);
    set => SetValue(OnTimeoutCommandProperty, value);
  }

  private void KgMatchedEventHandler(object sender, Key e)
  {
    // The gesture raises this event before Matches returns true, so the key is already in place
    // when the matched binding runs its Command.
    CommandParameter = e;
  }

  private void KgModifierPressedEventHandler(object sender, Key e)
  {
    var cmd = (ICommand)GetValue(ModifierKeyPressedCommandProperty);
    cmd?.Execute(e);
  }

  private void KgOnTimeoutEventHandler(object sender, EventArgs e)
  {
    var cmd = (ICommand)GetValue(OnTimeoutCommandProperty);
    cmd?.Execute(e);
  }
}
