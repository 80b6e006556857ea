namespace Settings.Phrases
{
}
