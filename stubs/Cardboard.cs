// Stand-in for the Cardboard SDK's trigger: the host pulls it for one frame by setting
// Cardboard.SDK.Triggered, and Host.RunFrame lets it go at the frame's end. No headset runs here.
public class Cardboard
{
    public static readonly Cardboard SDK = new Cardboard();

    public bool Triggered { get; set; }
}
