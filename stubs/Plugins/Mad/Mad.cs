// Stand-in for the namespace Mad (a plug-in src/ names in `using Mad;` but takes nothing from).
namespace Mad
{
}
