// Stand-in for the ArcGIS projection library: two scripts name its namespace and use nothing from it.
namespace ESRI.ArcGIS.Client.Projection { }
