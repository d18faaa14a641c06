namespace VALRELIO.Runtime.Metadata.Mapping
{
}
