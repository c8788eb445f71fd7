public class PlaygroundControl : iMono
{
}
