/*
 * Console dump routines for inspecting Tekla model objects while debugging: frames, welds, contour
 * points, boolean cuts, catalog profiles, cross sections, bolt groups and solids. Each printer
 * takes an object already fetched from the model and, apart from reading it, only writes console
 * lines; PrintWelds also throws on a weld that is not a BaseWeld. GetSelectPart fetches the single
 * selected object from the Tekla UI, prints its type and frame, and returns it only when it is a
 * Part, so its result can be passed to the other printers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Solid;
using Tekla.Structures.Catalogs;
using Tekla.Structures.Model.UI;
using Tekla.Structures.Model;
using Tekla.Structures.Model.Welding;
using Tekla.Structures.Geometry3d;

namespace TeklaForm
{
    class TeklaDebugOutputTool
    {
        static public void PrintCoordinateSystem(ModelObject myObj)
        {
            // GetCoordinateSystem gives the object's local frame. Both axes are printed as stored,
            // without normalizing.
            CoordinateSystem cs = myObj.GetCoordinateSystem();
            Console.WriteLine("AxiesX: " + cs.AxisX.ToString());
            Console.WriteLine("AxiesY: " + cs.AxisY.ToString());
            Console.WriteLine("Origin: " + cs.Origin.ToString());
        }

        static public void PrintWelds(Part myPart)
        {
            // GetWelds yields each weld attached to this part. A weld that is not a BaseWeld ends
            // the loop by throwing, after its type name has been printed.
            ModelObjectEnumerator moe = myPart.GetWelds();
            while (moe.MoveNext())
            {
                Console.WriteLine("WeldType : " + moe.Current.GetType().Name);

                if (moe.Current is Tekla.Structures.Model.BaseWeld)
                {
                    BaseWeld BWeld = moe.Current as BaseWeld;

                   // Output nests weld geometry, then polygon, then points, with each point
                   // printed to three decimals, for example (100.000, 0.500, -2.250).
                   foreach( WeldGeometry Wg in BWeld.GetWeldGeometries()){
                        Console.WriteLine(Wg.GetType().Name);
                        foreach( Polygon Polygon in Wg.Polygons)
                        {
                           Console.WriteLine(Polygon.GetType().Name);
                            foreach (Point Point in Polygon.Points)
                            {
                                Console.WriteLine(string.Format("({0:0.000}, {1:0.000}, {2:0.000})", Point.X, Point.Y, Point.Z));
                            }
                        
                        }
                    };

                }
                else
                {
                    // The message says an unknown weld type appeared. Nothing after this weld is
                    // printed.
                    throw new Exception("出现未知类型的Weld");
                }

 
            }
        }

        static public void PrintContourPoint( ContourPoint cpt)
        {
            Console.WriteLine(cpt.GetType().Name);
            Console.WriteLine( cpt.Chamfer.Type.ToString());
            Console.WriteLine(cpt.ToString());
        }

        static public void PrintBooleanPart(BooleanPart bp)
        {
            // The type of Father is printed first, then the class name and profile string of
            // OperativePart.
            Part ErodePart = bp.OperativePart;
            Console.WriteLine("booleanPart Father : "+ bp.Father.GetType().Name);
            Console.WriteLine(ErodePart.GetType().Name);
            Console.WriteLine(ErodePart.Profile.ProfileString);
        }

        static public void PrintProfile(string ProfileStr)
        {

            // Lookup order: the parametric profile catalog first, and the library catalog only if
            // that Select returns false. A string found in neither catalog prints nothing.
            ParametricProfileItem para = new ParametricProfileItem();

            if (para.Select(ProfileStr))
            {
                Console.WriteLine("ProfileName:" + para.ProfilePrefix);
                Console.WriteLine("ProfileType: " + para.ProfileItemType.ToString()) ;
                Console.WriteLine("ProfileSubType: " + para.ProfileItemSubType.ToString());

                // Parametric parameters also print their Symbol; library parameters print only
                // property and value.
                foreach (ProfileItemParameter aProfileItemParameter in para.aProfileItemParameters)
                {
                    Console.WriteLine("Parameters: " + aProfileItemParameter.Property + "  " + aProfileItemParameter.Value.ToString() + "  " + aProfileItemParameter.Symbol);
                }

            }
            else
            {
                LibraryProfileItem lib = new LibraryProfileItem();

                if (lib.Select(ProfileStr))
                {
                    Console.WriteLine("ProfileName: " + lib.ProfileName);
                    Console.WriteLine("ProfileType: " + lib.ProfileItemType.ToString()) ;
                    Console.WriteLine("ProfileSubType: " + lib.ProfileItemSubType.ToString());

                    foreach (ProfileItemParameter aProfileItemParameter in lib.aProfileItemParameters)
                    {
                        Console.WriteLine("Parameters: " +   aProfileItemParameter.Property + "  " + aProfileItemParameter.Value.ToString());
                    }
                }

            }
            
        }

        static public void PrintCrossSection(CrossSection cs)
        {
            // Location is printed first, then the outer contour, then each inner contour in turn,
            // with no separator line between inner contours.
            Console.WriteLine(cs.Location);
            Console.WriteLine("OuterSurface CrossSection :");
            foreach (CrossSectionPoint cpt in cs.OuterSurface)
            {
                Console.WriteLine("Point " + string.Format("({0:0.000}, {1:0.000}, {2:0.000})", cpt.X, cpt.Y, cpt.Z));
                Console.WriteLine("Chamfer type " + cpt.Chamfer.Type.ToString());
                // Chamfer values print as X, Y, DZ1 and DZ2, each to three decimals.
                Console.WriteLine("Chamfer " + string.Format("({0:0.000}, {1:0.000}, {2:0.000}, {3:0.000})", cpt.Chamfer.X, cpt.Chamfer.Y, cpt.Chamfer.DZ1, cpt.Chamfer.DZ2));
            }
            Console.WriteLine("InnerSurface CrossSection :");
            foreach (List<CrossSectionPoint> lst in cs.InnerSurfaces)
            {
                foreach (CrossSectionPoint cpt in lst)
                {
                    Console.WriteLine("Inner Point " + string.Format("({0:0.000}, {1:0.000}, {2:0.000})", cpt.X, cpt.Y, cpt.Z));
                    Console.WriteLine("Inner Chamfer type " + cpt.Chamfer.Type.ToString());
                    Console.WriteLine("Inner Chamfer " + string.Format("({0:0.000}, {1:0.000}, {2:0.000}, {3:0.000})", cpt.Chamfer.X, cpt.Chamfer.Y, cpt.Chamfer.DZ1, cpt.Chamfer.DZ2));
                }
            }
        }

        static public void PrintBoltGroup(BoltGroup bg)
        {

            string BOLT_STANDARD = "";
            // Reads the report property BOLT_STANDARD into the local string. The BoltStandard
            // property is printed separately further down.
            bg.GetReportProperty("BOLT_STANDARD", ref BOLT_STANDARD);
            Console.WriteLine("BOLT_STANDARD : " + BOLT_STANDARD);

            // Bolt positions use default ToString formatting, not the three-decimal format used by
            // the other printers.
            foreach (Point P in bg.BoltPositions)
            {
                Console.WriteLine("Bolt position " + P.GetType().Name + " X: " + P.X.ToString() + " Y: " + P.Y.ToString() + " Z: " + P.Z.ToString());
            }

            Console.WriteLine("Bolts Types: " + bg.BoltType.ToString());
            Console.WriteLine("Bolts HoleTypes: " + bg.HoleType.ToString());
            Console.WriteLine("Bolts Standard: " + bg.BoltStandard);

            Console.WriteLine("Bolts Size: " + bg.BoltSize.ToString() + " Bolts Tol: " + bg.Tolerance.ToString());


            Console.WriteLine("Bolts FirstPosition: " + bg.FirstPosition.ToString() + " Bolts SecondPosition: " + bg.SecondPosition.ToString());

            Console.WriteLine("Bolts StartOffset: " + bg.StartPointOffset.Dx.ToString() + "   " + bg.StartPointOffset.Dy.ToString() + "  " + bg.StartPointOffset.Dz.ToString());
            Console.WriteLine("Bolts EndOffset: " + bg.EndPointOffset.Dx.ToString() + "   " + bg.EndPointOffset.Dy.ToString() + "  " + bg.EndPointOffset.Dz.ToString());
            Console.WriteLine("Bolts SlottedHoleX: " + bg.SlottedHoleX.ToString() + " Bolts SlottedHoleY: " + bg.SlottedHoleY.ToString());
            Console.WriteLine("Bolts Length: " + bg.Length.ToString() + "  Bolts Extra Length:  " + bg.ExtraLength.ToString() + "  Bolts Cut Length: " + bg.CutLength.ToString());
            Console.WriteLine("Bolts Bolt? : " + bg.Bolt.ToString());

            // Only the class names of the other bolted parts are listed. The two main parts
            // follow, each with its Class attribute.
            var OtherParts = bg.GetOtherPartsToBolt();
            foreach (var Item in OtherParts)
            {
                Console.WriteLine("OtherPartsToBolt: " + Item.GetType().Name);
            }

            Console.WriteLine("PartToBeBolted:  " + bg.PartToBeBolted.GetType().Name + " Class : " + bg.PartToBeBolted.Class);
            Console.WriteLine("PartToBoltTo:  " + bg.PartToBoltTo.GetType().Name + " Class : " + bg.PartToBoltTo.Class);
        }

        static public void PrintSolid(ModelObject myObject)
        {

            Solid solid = null;
            // Only parts and bolt groups provide a solid here. Any other object returns without
            // output.
            if (myObject is Part)
            {
                solid = (myObject as Part).GetSolid();
            }
            else if(myObject is BoltGroup)
            {
                solid = (myObject as BoltGroup).GetSolid();
            }
            else
            {
                return;
            }
            
            // Walks faces, then each face's loops, then each loop's vertices, printing a header
            // line for every face and every loop.
            FaceEnumerator faceEnum = solid.GetFaceEnumerator();

            while (faceEnum.MoveNext())
            {
                Face face = faceEnum.Current;
                if (face != null)
                {
                    Console.WriteLine("Face");
                    LoopEnumerator loopEnum = face.GetLoopEnumerator();
                    while (loopEnum.MoveNext())
                    {
                        Loop loop = loopEnum.Current;
                        if (loop != null)
                        {
                            Console.WriteLine("Loop");

                            VertexEnumerator vertexEnum = loop.GetVertexEnumerator();
                            while (vertexEnum.MoveNext())
                            {
                                Console.WriteLine(vertexEnum.Current.GetType().Name);
                                Point vertex = vertexEnum.Current;
                                if (vertex != null)
                                {
                                    // The #.## format drops insignificant zeros: 100 prints as
                                    // 100, 2.5 as 2.5, 0.5 as .5 and 0 as an empty string.
                                    Console.WriteLine("VertexX: " + vertex.X.ToString("#.##") + " Y: " + vertex.Y.ToString("#.##") + " Z: " + vertex.Z.ToString("#.##"));
                                }

                            }
                        }
                    }

                }
            }

        }

        static public Part GetSelectPart()
        {
            // Reads the current selection from the running Tekla model UI. Anything other than
            // exactly one selected object returns null without printing.
            ModelObjectSelector selector = new ModelObjectSelector();
            ModelObjectEnumerator modelObjects = selector.GetSelectedObjects();
            if (modelObjects.GetSize() != 1)
            {
                return null;
            }
            // MoveNext must run before Current is read, because the enumerator starts positioned
            // before the first item.
            modelObjects.MoveNext();
            if (modelObjects.Current == null)
            {
                return null;
            }  
            // Type and frame are printed before the Part check, so a non-part selection is still
            // reported even though null is returned.
            Console.WriteLine("Select Part Type: " + modelObjects.Current.GetType().Name);
            PrintCoordinateSystem(modelObjects.Current);
            if (!(modelObjects.Current is Part))
            {
                return null;
            }
            return modelObjects.Current as Part;
        }




    }
}
