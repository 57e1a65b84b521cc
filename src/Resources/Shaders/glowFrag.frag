uniform sampler2D tex0;

void main()
{
    vec4 pixel = texture2D(tex0, gl_TexCoord[0].xy);
    gl_FragColor = vec4(1.0, 1.0, 0.6, pixel.a * 0.8);
}
