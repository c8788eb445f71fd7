/// <summary>
/// Plays one egg sound effect for the codes 1, 2, 3, 4 and 10; any other value plays nothing.
/// </summary>
public class Fairy_PlatformEggEvent : iMono {

	public void PlaySound(int value)
    {
		if(value == 1) {
			AudioManager.sfx.Play (SfxIds.UI_EGG_OPEN);
		}
		if(value == 2) {
			AudioManager.sfx.Play (SfxIds.UI_EGG_DRAW);
		}
		if(value == 3) {
			AudioManager.sfx.Play (SfxIds.UI_EGG_RAISE);
		}
		if(value == 4) {
			AudioManager.sfx.Play (SfxIds.UI_EGG_SHAKE);
		}
		if(value == 10) {
			AudioManager.sfx.Play (SfxIds.UI_EGG_GROUND);
		}
	}
}
