/*
 * Merges the skinned and plain meshes under a root into one skinned mesh with a single packed
 * texture. Skinned renderers go first, adding submeshes, UVs, textures, bones matched by name
 * against the root's transforms, bind poses and shifted bone weights. Plain meshes follow, each
 * tied wholly to its own transform as one extra bone. Each source object is then hidden, and the
 * merged result goes to the first skinned renderer found.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Util {
	public static class CharacterCombiner {
	
		public static void Combine (Transform root) {
			var combines = new List<CombineInstance>();
			Material material = null;
			var bones = new List<Transform>();
			var allbones = root.GetComponentsInChildren<Transform>();
			var textures = new List<Texture2D>();
			var boneweights = new List<BoneWeight>();
			var binds = new List<Matrix4x4>();
			int width = 0, height = 0, vertexCount = 0;
			var uvs = new List<Vector2[]>();
		
			foreach (var smr in root.GetComponentsInChildren<SkinnedMeshRenderer>(true)) {
				if (material == null) {
					// The first material is copied once and reused for the merged mesh; later
					// materials give only their textures.
					material = Object.Instantiate(smr.sharedMaterial) as Material;
				}
				for (var i = 0; i < smr.sharedMesh.subMeshCount; i++) {
					var combine = new CombineInstance();
					combine.mesh = smr.sharedMesh;
					combine.subMeshIndex = i;
					combines.Add(combine);
				}
				uvs.Add(smr.sharedMesh.uv);
				vertexCount += smr.sharedMesh.uv.Length;
				if (smr.sharedMaterial.mainTexture != null) {
					textures.Add(smr.sharedMaterial.mainTexture as Texture2D);
					width += smr.sharedMaterial.mainTexture.width;
					height += smr.sharedMaterial.mainTexture.height;
				} else {
					textures.Add(Texture2D.whiteTexture);
				}
				// Bone indices are local to each renderer, so they are shifted by the bones
				// already gathered: with 20 earlier bones, local index 3 becomes 23.
				var offset = bones.Count;
				foreach (var t in smr.bones) {
					foreach (var b in allbones) {
						if (b.name != t.name) continue;
						bones.Add(b);
						break;
					}
				}
				binds.AddRange(smr.sharedMesh.bindposes);
				foreach (var w in smr.sharedMesh.boneWeights) {
					var bw = w;
					bw.boneIndex0 += offset;
					bw.boneIndex1 += offset;
					bw.boneIndex2 += offset;
					bw.boneIndex3 += offset;
					boneweights.Add(bw);
				}
				smr.gameObject.SetActive(false);
			}
		
		
			foreach (var mr in root.GetComponentsInChildren<MeshRenderer>()) {
				var mf = mr.gameObject.GetComponent<MeshFilter>();
				var combine = new CombineInstance();
				combine.mesh = mf.sharedMesh;
				combines.Add(combine);
				uvs.Add(mf.sharedMesh.uv);
				vertexCount += mf.sharedMesh.uv.Length;
				var bw = new BoneWeight();
				// Every vertex points at the bone added below, whose index is the current bone
				// count.
				bw.boneIndex3 = bw.boneIndex2 = bw.boneIndex1 = bw.boneIndex0 = bones.Count;
				bw.weight0 = 1;
				bw.weight3 = bw.weight2 = bw.weight1 = 0;
				var bws = new BoneWeight[mf.mesh.vertexCount];
				for (var i = 0; i < bws.Length; i++) {
					bws[i] = bw;
				}
				boneweights.AddRange(bws);
				bones.Add(mr.transform);
				binds.Add(Matrix4x4.identity);
				var texture = mr.sharedMaterial.mainTexture as Texture2D ?? Texture2D.whiteTexture;
				textures.Add(texture);
				width += texture.width;
				height += texture.height;
				mr.gameObject.SetActive(false);
			}
		
			var smr2 = root.GetComponentsInChildren<SkinnedMeshRenderer>(true)[0];
			if (!smr2) {
				smr2 = root.gameObject.AddComponent<SkinnedMeshRenderer>();
			}
			// Sizes are summed, then rounded up: 512 + 300 = 812 becomes 1024.
			var tex = new Texture2D(Mathf.NextPowerOfTwo(width), Mathf.NextPowerOfTwo(height), TextureFormat.RGB565, false);
			tex.Compress(false);
			// Packing returns one rect per texture, in the order the UV sets were gathered.
			var rects = tex.PackTextures(textures.ToArray(), 0, 1024, true);
			var uva = new Vector2[vertexCount];
			var idx = 0;
			for (var i = 0; i < uvs.Count; i++) {
				foreach (var uv in uvs[i]) {
					// Each UV is moved into its texture's rect: with xMin 0.5 and xMax 1, u = 0.5
					// becomes 0.75.
					uva[idx].x = Mathf.Lerp(rects[i].xMin, rects[i].xMax, uv.x);
					uva[idx].y = Mathf.Lerp(rects[i].yMin, rects[i].yMax, uv.y);
					idx++;
				}
			}
			smr2.sharedMesh = new Mesh();
			// Submeshes merge into one and source transforms are ignored; vertices keep the order
			// in which the UVs were remapped.
			smr2.sharedMesh.CombineMeshes(combines.ToArray(), true, false);
			smr2.sharedMesh.bindposes = binds.ToArray();
			smr2.bones = bones.ToArray();
			smr2.sharedMesh.boneWeights = boneweights.ToArray();
			material.mainTexture = tex;
			smr2.sharedMaterial = material;
			smr2.sharedMesh.uv = uva;
			smr2.gameObject.SetActive(true);
		}
	}
}
