public class TutorialPlaygroundControl : iMono
{
}
