/// <summary>
/// Only the type of an unused field (BirdThumbController.am).
/// </summary>
public class AnimationManager
{
}
