/*
 * Inherits all behaviour from AnimatorEnchantment without changes.
 */
namespace FX {

	public class SlowEnchantment : AnimatorEnchantment {
		
	}
}
