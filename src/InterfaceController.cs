/// <summary>
/// Declared for ADSController.IC; nothing else uses it.
/// </summary>
public class InterfaceController {
}
