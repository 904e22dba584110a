/*
 * Builds cross-section objects for three numbered profile subtypes within the partial
 * TeklaToLORDEREL class. Each method first creates one object through Sentinel131. It then tags
 * that object with the next value of the shared componentCounter field and with values derived
 * from the material and the library profile item. Next it branches on the numeric subtype. Both
 * the matching branch and the fallback branch read a fixed list of indexed parameters from the
 * parametric profile, scale most of them by 0.001, and hand four values to SingletonHolder0092.
 * The caller's A and Iw are overwritten on every call, so they come back alongside the returned
 * object.
 */
using System;
using System.Collections;
using App.Singletons;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Material;
using Tekla.Structures.Catalogs;

namespace PrideZa.TeklaShared.TeklaToLORDEREL;

public partial class TeklaToLORDEREL
{
  /// <summary>
  /// Handles subtype 17001 in its first branch, where six parameters are read; any other subtype
  /// goes to a fallback that reads eight.
  /// </summary>
  private CrossSection BuildSubtype17001Section(LibraryProfileItem profileItem, Hashtable MyNamesUsingToAvoidDuplicity, Material material, ParametricProfileItem profile, ProfileItem.ProfileItemSubTypeEnum type, ref double Iw, ref double A)
  {
    var Length = Sentinel131.Invoke();
    // The post-increment passes the current counter and then bumps the shared field, so two
    // successive calls get consecutive numbers, e.g. 4 then 5, whichever branch runs.
    Holder133.Run(Length, componentCounter++);
    Holder1245.Run(Length, InstanceHolder0843.Invoke(material));
    Holder483.Run(Length, EntropyPoolHolder.Run(profileItem));
    // The same object is kept as a CrossSectionParameter for the calls below and returned as a
    // CrossSection at the end.
    CrossSectionParameter lorderelCrossSection = Length;

    // Only the exact value 17001 takes this branch; every other subtype value falls through to the
    // else branch.
    if ((int)type == 17001)
    {
      // Parameters are fetched by position, so the index order must match the profile's parameter
      // list; the as cast gives null instead of throwing when an entry is not a
      // ProfileItemParameter.
      ProfileItemParameter ProfileItemParameter = InstanceHolder1453.Run(SingletonHolder049.Run(profile), 0) as ProfileItemParameter;
      ProfileItemParameter ProfileItemParameter1 = InstanceHolder1453.Run(SingletonHolder049.Run(profile), 1) as ProfileItemParameter;
      ProfileItemParameter ProfileItemParameter2 = InstanceHolder1453.Run(SingletonHolder049.Run(profile), 2) as ProfileItemParameter;
      ProfileItemParameter ProfileItemParameter3 = InstanceHolder1453.Run(SingletonHolder049.Run(profile), 3) as ProfileItemParameter;
      ProfileItemParameter ProfileItemParameter4 = InstanceHolder1453.Run(SingletonHolder049.Run(profile), 4) as ProfileItemParameter;
      ProfileItemParameter ProfileItemParameter5 = InstanceHolder1453.Run(SingletonHolder049.Run(profile), 5) as ProfileItemParameter;

      // Multiplying by 0.001 scales a stored value down a thousandfold, e.g. 250 becomes 0.25; L
      // and Tf1 below are kept at their raw values.
      A = SingletonHolder093.Run(ProfileItemParameter) * 0.001;
      double Tw = SingletonHolder093.Run(ProfileItemParameter1) * 0.001;
      double Tf = SingletonHolder093.Run(ProfileItemParameter2) * 0.001;
      // In this branch Iw is read straight from index 3 instead of being computed.
      Iw = SingletonHolder093.Run(ProfileItemParameter3) * 0.001;
      double L = SingletonHolder093.Run(ProfileItemParameter4);
      double Tf1 = SingletonHolder093.Run(ProfileItemParameter5);

      // Passes A and Iw followed by the two scaled thicknesses Tw and Tf.
      SingletonHolder0092.Invoke(lorderelCrossSection, A, Iw, Tw, Tf);
    }
    else
    {
      ProfileItemParameter ProfileItemParameter12 = InstanceHolder1453.Run(SingletonHolder049.Run(profile), 0) as ProfileItemParameter;
      ProfileItemParameter ProfileItemParameter13 = InstanceHolder1453.Run(SingletonHolder049.Run(profile), 1) as ProfileItemParameter;
      ProfileItemParameter ProfileItemParameter14 = InstanceHolder1453.Run(SingletonHolder049.Run(profile), 2) as ProfileItemParameter;
      ProfileItemParameter ProfileItemParameter15 = InstanceHolder1453.Run(SingletonHolder049.Run(profile), 3) as ProfileItemParameter;
      ProfileItemParameter ProfileItemParameter16 = InstanceHolder1453.Run(SingletonHolder049.Run(profile), 4) as ProfileItemParameter;
      ProfileItemParameter ProfileItemParameter17 = InstanceHolder1453.Run(SingletonHolder049.Run(profile), 5) as ProfileItemParameter;
      ProfileItemParameter ProfileItemParameter18 = InstanceHolder1453.Run(SingletonHolder049.Run(profile), 6) as ProfileItemParameter;
      ProfileItemParameter ProfileItemParameter19 = InstanceHolder1453.Run(SingletonHolder049.Run(profile), 7) as ProfileItemParameter;

      A = SingletonHolder093.Run(ProfileItemParameter12) * 0.001;
      double H = SingletonHolder093.Run(ProfileItemParameter13) * 0.001;
      double B = SingletonHolder093.Run(ProfileItemParameter14) * 0.001;
      double T = SingletonHolder093.Run(ProfileItemParameter15) * 0.001;
      // R1 and L2 are not scaled, unlike the neighbouring lengths.
      double R1 = SingletonHolder093.Run(ProfileItemParameter16);
      double L2 = SingletonHolder093.Run(ProfileItemParameter17);
      SingletonHolder093.Run(ProfileItemParameter18);
      double Tw1 = SingletonHolder093.Run(ProfileItemParameter19) * 0.001;
      // Iw is derived by Holder115 from the scaled values at index 7 and index 3 rather than read
      // from the profile.
      Iw = Holder115.Invoke(Tw1, T);

      // This fallback passes H and B in the last two slots instead of thicknesses.
      SingletonHolder0092.Invoke(lorderelCrossSection, A, Iw, H, B);
    }

    return lorderelCrossSection;
  }


  /// <summary>
  /// Follows the same steps as the 17001 builder, but keys on subtype 18001; the matching branch
  /// reads five parameters and the fallback reads seven.
  /// </summary>
  private CrossSection BuildSubtype18001Section(LibraryProfileItem profileItem, Hashtable MyNamesUsingToAvoidDuplicity, Material material, ParametricProfileItem profile,
    ProfileItem.ProfileItemSubTypeEnum type, ref double Iw, ref double A)
  {
    var Length = Sentinel131.Invoke();
    // Shares componentCounter with the other builders, so numbering continues across all three
    // methods.
    Holder133.Run(Length, componentCounter++);
    Holder1245.Run(Length, InstanceHolder0843.Invoke(material));
    Holder483.Run(Length, EntropyPoolHolder.Run(profileItem));

    CrossSectionParameter lorderelCrossSection = Length;

    // Any subtype other than 18001 is handled by the seven-parameter fallback.
    if ((int)type == 18001)
    {
      ProfileItemParameter ProfileItemParameter = InstanceHolder1453.Run(SingletonHolder049.Run(profile), 0) as ProfileItemParameter;
      ProfileItemParameter ProfileItemParameter1 = InstanceHolder1453.Run(SingletonHolder049.Run(profile), 1) as ProfileItemParameter;
      ProfileItemParameter ProfileItemParameter2 = InstanceHolder1453.Run(SingletonHolder049.Run(profile), 2) as ProfileItemParameter;
      ProfileItemParameter ProfileItemParameter3 = InstanceHolder1453.Run(SingletonHolder049.Run(profile), 3) as ProfileItemParameter;
      ProfileItemParameter ProfileItemParameter4 = InstanceHolder1453.Run(SingletonHolder049.Run(profile), 4) as ProfileItemParameter;

      // A, Do, Iw and t are each scaled by 0.001, e.g. a stored 8 for t becomes 0.008.
      A = SingletonHolder093.Run(ProfileItemParameter) * 0.001;
      double Do = SingletonHolder093.Run(ProfileItemParameter1) * 0.001;
      SingletonHolder093.Run(ProfileItemParameter2);
      Iw = SingletonHolder093.Run(ProfileItemParameter3) * 0.001;
      double t = SingletonHolder093.Run(ProfileItemParameter4) * 0.001;

      // Passes Do and t in the last two slots.
      SingletonHolder0092.Invoke(lorderelCrossSection, A, Iw, Do, t);
    }
    else
    {
      ProfileItemParameter ProfileItemParameter5 = InstanceHolder1453.Run(SingletonHolder049.Run(profile), 0) as ProfileItemParameter;
      ProfileItemParameter ProfileItemParameter6 = InstanceHolder1453.Run(SingletonHolder049.Run(profile), 1) as ProfileItemParameter;
      ProfileItemParameter ProfileItemParameter7 = InstanceHolder1453.Run(SingletonHolder049.Run(profile), 2) as ProfileItemParameter;
      ProfileItemParameter ProfileItemParameter8 = InstanceHolder1453.Run(SingletonHolder049.Run(profile), 3) as ProfileItemParameter;
      ProfileItemParameter ProfileItemParameter9 = InstanceHolder1453.Run(SingletonHolder049.Run(profile), 4) as ProfileItemParameter;
      ProfileItemParameter ProfileItemParameter10 = InstanceHolder1453.Run(SingletonHolder049.Run(profile), 5) as ProfileItemParameter;
      ProfileItemParameter ProfileItemParameter11 = InstanceHolder1453.Run(SingletonHolder049.Run(profile), 6) as ProfileItemParameter;

      // In this fallback the parameter order differs from the 17001 fallback: R1 sits at index 2,
      // T at index 3, and B comes last at index 6.
      A = SingletonHolder093.Run(ProfileItemParameter5) * 0.001;
      double H = SingletonHolder093.Run(ProfileItemParameter6) * 0.001;
      double R1 = SingletonHolder093.Run(ProfileItemParameter7);
      double T = SingletonHolder093.Run(ProfileItemParameter8) * 0.001;
      double L2 = SingletonHolder093.Run(ProfileItemParameter9);
      double Tw = SingletonHolder093.Run(ProfileItemParameter10) * 0.001;
      double B = SingletonHolder093.Run(ProfileItemParameter11) * 0.001;
      // As in the 17001 fallback, Iw comes from Holder115 using the scaled web and flange
      // thickness values.
      Iw = Holder115.Invoke(Tw, T);

      // H and B are passed in that order, matching the 17001 fallback.
      SingletonHolder0092.Invoke(lorderelCrossSection, A, Iw, H, B);
    }


    return lorderelCrossSection;
  }

  /// <summary>
  /// Follows the same steps keyed on subtype 19001; both branches also read an angle and convert it
  /// from degrees to radians.
  /// </summary>
  private CrossSection BuildSubtype19001Section(LibraryProfileItem profileItem, Hashtable MyNamesUsingToAvoidDuplicity, Material material, ParametricProfileItem profile, 
    ProfileItem.ProfileItemSubTypeEnum type, ref double Iw, ref double A)
  {
    var Length = Sentinel131.Invoke();
    Holder133.Run(Length, componentCounter++);
    Holder1245.Run(Length, InstanceHolder0843.Invoke(material));
    Holder483.Run(Length, EntropyPoolHolder.Run(profileItem));

    CrossSectionParameter lorderelCrossSection = Length;

    // Only the exact value 19001 uses the five-parameter branch; anything else reads seven.
    if ((int)type == 19001)
    {
      ProfileItemParameter ProfileItemParameter = InstanceHolder1453.Run(SingletonHolder049.Run(profile), 0) as ProfileItemParameter;
      ProfileItemParameter ProfileItemParameter1 = InstanceHolder1453.Run(SingletonHolder049.Run(profile), 1) as ProfileItemParameter;
      ProfileItemParameter ProfileItemParameter2 = InstanceHolder1453.Run(SingletonHolder049.Run(profile), 2) as ProfileItemParameter;
      ProfileItemParameter ProfileItemParameter3 = InstanceHolder1453.Run(SingletonHolder049.Run(profile), 3) as ProfileItemParameter;
      ProfileItemParameter ProfileItemParameter4 = InstanceHolder1453.Run(SingletonHolder049.Run(profile), 4) as ProfileItemParameter;

      A = SingletonHolder093.Run(ProfileItemParameter) * 0.001;
      double Tw = SingletonHolder093.Run(ProfileItemParameter1) * 0.001;
      double Tf = SingletonHolder093.Run(ProfileItemParameter2) * 0.001;
      Iw = SingletonHolder093.Run(ProfileItemParameter3) * 0.001;
      // Converts degrees to radians: a stored 90 gives 90 × π / 180 ≈ 1.5708.
      double angle = SingletonHolder093.Run(ProfileItemParameter4) * Math.PI / 180.0;

      SingletonHolder0092.Invoke(lorderelCrossSection, A, Iw, Tw, Tf);
    }
    else
    {
      ProfileItemParameter ProfileItemParameter5 = InstanceHolder1453.Run(SingletonHolder049.Run(profile), 0) as ProfileItemParameter;
      ProfileItemParameter ProfileItemParameter6 = InstanceHolder1453.Run(SingletonHolder049.Run(profile), 1) as ProfileItemParameter;
      ProfileItemParameter ProfileItemParameter7 = InstanceHolder1453.Run(SingletonHolder049.Run(profile), 2) as ProfileItemParameter;
      ProfileItemParameter ProfileItemParameter8 = InstanceHolder1453.Run(SingletonHolder049.Run(profile), 3) as ProfileItemParameter;
      ProfileItemParameter ProfileItemParameter9 = InstanceHolder1453.Run(SingletonHolder049.Run(profile), 4) as ProfileItemParameter;
      ProfileItemParameter ProfileItemParameter10 = InstanceHolder1453.Run(SingletonHolder049.Run(profile), 5) as ProfileItemParameter;
      ProfileItemParameter ProfileItemParameter11 = InstanceHolder1453.Run(SingletonHolder049.Run(profile), 6) as ProfileItemParameter;

      A = SingletonHolder093.Run(ProfileItemParameter5) * 0.001;
      double B = SingletonHolder093.Run(ProfileItemParameter6) * 0.001;
      double H = SingletonHolder093.Run(ProfileItemParameter7) * 0.001;
      double Tf = SingletonHolder093.Run(ProfileItemParameter8) * 0.001;
      // R is kept unscaled, while B, H, Tf and Tw are scaled by 0.001.
      double R = SingletonHolder093.Run(ProfileItemParameter9);
      double Tw = SingletonHolder093.Run(ProfileItemParameter10) * 0.001;
      // The angle is the seventh parameter here (index 6), whereas the matching branch reads it at
      // index 4.
      double angle = SingletonHolder093.Run(ProfileItemParameter11) * Math.PI / 180.0;
      // Iw is computed from Tw and Tf, which are both already scaled.
      Iw = Holder115.Invoke(Tw, Tf);

      // Unlike the other two fallbacks, B is passed before H here.
      SingletonHolder0092.Invoke(lorderelCrossSection, A, Iw, B, H);
    }

    // Returned whichever branch ran; by this point A and Iw have already been written to the
    // caller's variables.
    return lorderelCrossSection;
  }
}
